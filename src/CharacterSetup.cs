/*
 * Runs the character-sheet step of the game flow. On enable it hides the loading indicator,
 * creates the sheet panel under the Canvas the first time and reuses it afterwards, and links it
 * to the current character. The message handlers ignore calls while this component is disabled:
 * OnNextPressed advances the player, OnChangedPlayer relinks the sheet, and OnCycledPlayers hides
 * the sheet and hands control to PresentScenario.
 */
using UnityEngine;
using UnityEngine.Video;
using DoozyUI;
using UnityEngine.UI;

public class CharacterSetup : MonoBehaviour
{
		public Transform characterSheetTemplate;
		public Transform characterSheetTransform;

		private CharacterSheet characterSheet;
		
		private void OnEnable()
		{
				Game.instance.stopLoading();
				if (characterSheetTransform == null) {
						characterSheetTransform = Instantiate (characterSheetTemplate);
						Transform canvasTransform = GameObject.Find ("Canvas").transform;
						characterSheetTransform.SetParent (canvasTransform, false);
				}
				characterSheetTransform.gameObject.SetActive (true);
                characterSheet = characterSheetTransform.GetComponent<CharacterSheet> ();
				characterSheet.LinkCurrentCharacter ();
		}
		
		private void OnChangedPlayer() {
				if (enabled == false) return;
				characterSheet.LinkCurrentCharacter ();
		}
		
		private void OnCycledPlayers()
		{
				if (enabled == false) return;
				characterSheetTransform.gameObject.SetActive (false);
				GetComponent<PresentScenario>().enabled = true;
				enabled = false;
		}
		
		private void OnNextPressed()
		{
				if (enabled == false) return;
				Game.instance.NextPlayer();
		}
}
