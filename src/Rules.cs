/*
 * Runs the multiplayer setup screen that follows PlayerMode. It shows the rules panel, created
 * under the Canvas once and reused. It lets the player toggle tutorials and switch between the
 * avatar and rules sections. OnNextPressed sets the multiplayer flags and player count, then, when
 * ads are unlocked, proceeds at once. Otherwise it spends a multiplayer life or shows the refill
 * popup. EnergyConsumed hides the panel and hands off to SetupGame.
 */
using System;
using DoozyUI;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UnityEngine.Video;

public class Rules : MonoBehaviour
{
		public Transform showRulesPanelTemplate;
		public Transform showRulesPanel;
		public static bool isSecondLaunch = false;
		public GameObject avatarSection;
		public GameObject RulesSection;
		public PlayerNameSetup _playerNameSection;

		public Toggle showGameRulesToggle;

		void OnEnable ()
		{
				Game.instance.isCharacterTutorialDone = false;
				if (showRulesPanel == null) {
						showRulesPanel = Instantiate (showRulesPanelTemplate);
						Transform canvasTransform = GameObject.Find ("Canvas").transform;
						showRulesPanel.SetParent (canvasTransform, false);
				}
				
				showRulesPanel.gameObject.SetActive (true);
				
				// The first enable opens the rules section with the toggle on; the PlayerPrefs
				// flag then stops it from happening again.
				if (getTutorialState == 0) {
						showTutorial ();
				}
		}
		
		void showTutorial ()
		{
				showGameRulesToggle.isOn = true;
				onRulesPressed ();
				getTutorialState = 1;
		}
		
		public void onRulesToggle ()
		{
				// The one toggle drives all three tutorial flags on Game.
				Game.instance.showTutorial = showGameRulesToggle.isOn;
				Game.instance.showAlienTutorial = showGameRulesToggle.isOn;
				Game.instance.showMutationTutorial = showGameRulesToggle.isOn;
		}
		
		public void OnNextPressed ()
		{
				if (enabled == false) return;

				Game.instance.isSinglePlayer = false;
				Game.instance.isMutiPlayer = true;
				Game.instance.numberOfPlayers = _playerNameSection.getCurrentCount ();
		
				if (AdsManager.isAdUnlock == 1) {
						EnergyConsumed ();
				}
				else {
						if (Game.instance.lifeManager.getMPLives > 0) {
								// This branch only reduces the life; EnergyConsumed is not called
								// here.
								Game.instance.lifeManager.ReduceMPLife (1);
						}
						else if (Game.instance.lifeManager.getMPLives == 0) {
								ShowAdManager popup = Game.instance.lifeManager.showPopUP ();
								popup.RefillPanelMp.SetActive (true);
								popup.transform.SetParent(Game.instance.lifeManager.popupContainer,false);
						}
				}
		}
		
		public void EnergyConsumed ()
		{
				
				showRulesPanel.gameObject.SetActive (false);
				GetComponent<SetupGame> ().OnFinishConfig ();
				// isSecondLaunch is static, so it keeps its value across later enables and scene
				// reloads.
				isSecondLaunch = true;
				enabled = false;
		}
		
		public void onRulesPressed ()
		{
				avatarSection.SetActive (false);
				RulesSection.SetActive (true);
		}
		
		public void onBack ()
		{
				Game.instance.isMutiPlayer = false;
				// This is the same component, so it disables itself before handing control back to
				// PlayerMode.
				this.GetComponent<Rules> ().enabled = false;
				showRulesPanel.gameObject.SetActive (false);
				GetComponent<PlayerMode> ().enabled = true;
				GetComponent<PlayerMode> ().playerModePanel.gameObject.SetActive (true);
		}
		
		public void onBackFromRules ()
		{
				avatarSection.SetActive (true);
				RulesSection.SetActive (false);
		}
		
		/// <summary>
		/// Uses the RULES_MP_INFO key, which is 0 until the rules have been shown once.
		/// </summary>
		public int getTutorialState {
				get {
						return PlayerPrefs.GetInt ("RULES_MP_INFO", 0);
				}
				set {
						PlayerPrefs.SetInt ("RULES_MP_INFO", value);
				}
		}

}
