/*
 * Shows the single/multiplayer choice panel and routes to the matching rules component. Each
 * choice appends to the analytics event string and sends it, then checks that mode's lives in
 * lifeManager. With lives left it sets the mode flags and swaps to RulesSinglePlayer or Rules.
 * Otherwise it shows that mode's refill popup. The first time the panel appears, a tutorial video
 * popup opens after two seconds, and a PlayerPrefs flag stops it from opening again.
 */
using UnityEngine;
using UnityEngine.Video;
using DoozyUI;
using UnityEngine.UI;

public class PlayerMode : MonoBehaviour
{
		public Transform playerModePanel;
		public float textShowTime;
		public PlayTutorialVideo tutorialPrefab;

		private string HAVE_SHOWN_TUTORIAL = "HAVE_SHOWN_TUTORIAL";

		private void OnEnable ()
		{
				playerModePanel.gameObject.SetActive (true);
				Game.instance.stopLoading ();
				
				if (getTutorialState == 0) {
						// Invoke finds the method by its name string, so renaming
						// ShowTutorialPopup silently stops the popup.
						Invoke ("ShowTutorialPopup", 2);
				}
		}
		
		private void showFreeAdScreen ()
		{
				
		}
		
		public void onSinglePlayer ()
		{
				if (enabled == false) return;
				
				GAManager.EventString += ":SinglePlayer";
				GAManager.SendDesignEvent (GAManager.EventString);
		
				// Single-player game data is generated here, before its rules screen; multiplayer
				// data is generated later, through SetupGame.
				if (Game.instance.lifeManager.getSPLives > 0) {
						Game.instance.GenerateSP_Game ();
						Game.instance.isSinglePlayer = true;
						// Both branches call setSP, so isAdUnlock does not change the result here.
						if (AdsManager.isAdUnlock == 0) {
								setSP ();
						}
						else {
								setSP ();
						}
				}
				else if (Game.instance.lifeManager.getSPLives <= 0) {
						ShowAdManager popup = Game.instance.lifeManager.showPopUP ();
						popup.RefillPanelSp.SetActive (true);
						popup.transform.SetParent(Game.instance.lifeManager.popupContainer,false);
				}
		}
		
		private void setSP ()
		{
				playerModePanel.gameObject.SetActive (false);
				GetComponent<RulesSinglePlayer> ().enabled = true;
				enabled = false;
		}
		
		private void setMP ()
		{
				playerModePanel.gameObject.SetActive (false);
				GetComponent<Rules> ().enabled = true;
				enabled = false;
		}
		
		public void onMultiPlayer ()
		{
				if (enabled == false) return;
				
				GAManager.EventString += ":MultiPlayer";
				GAManager.SendDesignEvent (GAManager.EventString);
		
				if (Game.instance.lifeManager.getMPLives > 0) {
						Game.instance.isMutiPlayer = true;
						Game.instance.isSinglePlayer = false;
						// As in onSinglePlayer, both branches lead to the same call.
						if (AdsManager.isAdUnlock == 0) {
								setMP ();
						}
						else {
								setMP ();
						}
				}
				else if (Game.instance.lifeManager.getMPLives <= 0) {
						ShowAdManager popup = Game.instance.lifeManager.showPopUP ();
						popup.RefillPanelMp.SetActive (true);
						popup.transform.SetParent(Game.instance.lifeManager.popupContainer,false);
				}
		}

		public void ShowTutorialPopup(){
				PlayTutorialVideo tutVideo = Instantiate(tutorialPrefab);
				tutVideo.transform.SetParent(Game.instance.lifeManager.popupContainer,false);
				// Once this is set to 1, OnEnable no longer schedules the popup while the key
				// stays stored.
				getTutorialState = 1;
		}

		/// <summary>
		/// Backed by the HAVE_SHOWN_TUTORIAL key; 0 means not yet shown, and a missing key reads as
		/// 0.
		/// </summary>
		public int getTutorialState {
				get {
						return PlayerPrefs.GetInt (HAVE_SHOWN_TUTORIAL, 0);
				}
				set {
						PlayerPrefs.SetInt (HAVE_SHOWN_TUTORIAL, value);
				}
		}
}
