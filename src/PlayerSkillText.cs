/*
 * Writes a character's skill name into a label according to
 * Game.instance.LanguagePreferenceUpdate. A value of 0 copies skillName as is, 1 maps known skill
 * names to replacement upper-case words, and any other value leaves the label unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSkillText : MonoBehaviour
{
	public Text playerSkillLabel;
	public string[] BrazilNames;

	private void SetPlayer(Character character)
	{
		int value = Game.instance.LanguagePreferenceUpdate;

		if (value == 0) {

			playerSkillLabel.text = character.skillName;
		} else if (value == 1) {
			// The checks run in order and match by substring. CHEMIST, NAVIGATOR and GAME
			// DEVELOPER keep the original name, and a name that matches none leaves the old label
			// text. For example, "Capitão".ToUpper() gives "CAPITÃO".
			if (character.skillName.Contains ("CAPTAIN")) {
				playerSkillLabel.text = "Capitão".ToUpper();
			} else if (character.skillName.Contains ("PILOT")) {
				playerSkillLabel.text = "Piloto".ToUpper();
			} else if (character.skillName.Contains ("DOCTOR")) {
				playerSkillLabel.text = "Médico".ToUpper();
			} else if (character.skillName.Contains ("ENGINEER")) {
				playerSkillLabel.text = "Engenheiro".ToUpper();
			} else if (character.skillName.Contains ("SOLDIER")) {
				playerSkillLabel.text = "Soldado".ToUpper();
			} else if (character.skillName.Contains ("CHEF")) {
				playerSkillLabel.text = "Cozinheiro".ToUpper();
			} else if (character.skillName.Contains ("CHEMIST")) {
				playerSkillLabel.text = character.skillName;
			} else if (character.skillName.Contains ("NAVIGATOR")) {
				playerSkillLabel.text = character.skillName;
			} 
			else if (character.skillName.Contains ("GAME DEVELOPER")) {
				playerSkillLabel.text = character.skillName;
			}
		} 
	}
}
