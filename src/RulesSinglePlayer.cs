/*
 * Runs the single-player setup screen. On enable it shows the rules panel, created under the
 * Canvas once and reused, prepares the single-player HUD, and fills the panel with the first
 * character's skill and data. OnNextSinglePlayerPressed sets the mode flags, then, when ads are
 * unlocked, proceeds at once. Otherwise it spends a single-player life or shows the refill popup.
 * EnergyConsumed hides the panel and starts SinglePlayerMarathon along with the scenario panel.
 * The color-blind toggle updates Game and character 0.
 */
using DoozyUI;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class RulesSinglePlayer : MonoBehaviour
{
		public Toggle colorBlindToggle;
    	public Transform showRulesPanelTemplate;
	    public Transform showRulesPanel;
	    public SinglePlayerMarathon singlePlayer;
	    public GameObject GameScenarioPanel;
	    public Text Skill_Text;
    	public GameObject avatarSection;
    	public GameObject RulesSection;

    	private bool shouldPlayToggle = true;

		private void OnEnable ()
		{
				if (showRulesPanel == null) {
						showRulesPanel = Instantiate (showRulesPanelTemplate);
						Transform canvasTransform = GameObject.Find ("Canvas").transform;
						showRulesPanel.SetParent (canvasTransform, false);
				}
        		
				singlePlayer.setSpHud();
				showRulesPanel.gameObject.SetActive (true);
				
				// Single player always uses characters[0], so the array must hold at least one
				// character.
				Skill_Text.text = Game.instance.characters[0].skillName;
				// BroadcastMessage reaches only active SetPlayer receivers under the panel, so the
				// panel is activated first.
				showRulesPanel.gameObject.BroadcastMessage("SetPlayer",Game.instance.characters[0]);
				if (getTutorialState == 0) {
						// The first visit opens the rules section after one second; Invoke looks
						// the method up by name.
						Invoke ("showTutorial", 1f);
				}
		}
		
		void showTutorial ()
		{
				onRulesPressed ();
				getTutorialState = 1;
		}
		
		public void OnNextSinglePlayerPressed ()
		{
		        if (enabled == false) return;

		        Game.instance.isSinglePlayer = true;
		        Game.instance.isMutiPlayer = false;
		
				if (AdsManager.isAdUnlock == 1) {
						EnergyConsumed ();
				}
				else {
						if (Game.instance.lifeManager.getSPLives > 0) {
								// As in Rules, this branch only reduces the life; EnergyConsumed
								// is not called here.
								Game.instance.lifeManager.ReduceSPLife (1);
						}
						else if (Game.instance.lifeManager.getSPLives == 0) {
								ShowAdManager popup = Game.instance.lifeManager.showPopUP ();
								popup.RefillPanelSp.SetActive (true);
								popup.transform.SetParent(Game.instance.lifeManager.popupContainer,false);
						}
				}
				// Runs after every branch, including the popup branch and the EnergyConsumed
				// branch, which has already disabled this component.
				Game.instance._difficultyManager.resetMutation ();
		}
		
		public void EnergyConsumed ()
		{
				showRulesPanel.gameObject.SetActive (false);
				singlePlayer.enabled = true;
				GameScenarioPanel.SetActive (true);
				enabled = false;
		}
		
		public void onBack ()
		{

				Game.instance.isSinglePlayer = false;
				showRulesPanel.gameObject.SetActive (false);
				gameObject.GetComponent<PlayerMode> ().enabled = true;
				// Unlike Rules.onBack, this does not activate playerModePanel itself; PlayerMode's
				// OnEnable does that.
				this.GetComponent<RulesSinglePlayer> ().enabled = false;
		}
		
		public void onRulesPressed ()
		{
				avatarSection.SetActive (false);
				RulesSection.SetActive (true);
		}
		
		public void onBackFromRules ()
		{
				avatarSection.SetActive (true);
				RulesSection.SetActive (false);
		}
		
		/// <summary>
		/// Uses RULES_SP_INFO, separate from the multiplayer key, so each mode opens its rules once
		/// on its own.
		/// </summary>
		public int getTutorialState {
				get {
						return PlayerPrefs.GetInt ("RULES_SP_INFO", 0);
				}
				set {
						PlayerPrefs.SetInt ("RULES_SP_INFO", value);
				}
		}
		
		public void OnColorBlindToggleChanged() {
				Game.instance.isColorBlindMode = colorBlindToggle.isOn;
				Game.instance.characters[0].isColorBlind = Game.instance.isColorBlindMode;
				
				// The sound plays when color-blind mode is turned on. After that, shouldPlayToggle
				// is false, so turning it off is silent; it becomes true again, so the next switch
				// on plays the sound.
				if (shouldPlayToggle){
		        		Game.instance.GetComponent<AudioResources>().PlayToggleSound();
		        	}
	        		shouldPlayToggle = !Game.instance.isColorBlindMode;
		}
}
