/*
 * The entry step of the flow. When the stored launch state is 1, it shows the start panel, created
 * under the Canvas once and reused, and OnPressToStart then opens Story. Otherwise it sets the
 * launch state to 1 and goes straight to PlayerMode, so the start panel only appears on later
 * enables.
 */
using UnityEngine;
using UnityEngine.Video;
using DoozyUI;
using UnityEngine.UI;

public class StartGame : MonoBehaviour
{
		public Transform startGamePanelTemplate;
		public Transform startGamePanel;

		void OnEnable ()
		{
				if (Game.instance.getLaunchState == 1) {
						if (startGamePanel == null) {
								startGamePanel = Instantiate (startGamePanelTemplate);
								Transform canvasTransform = GameObject.Find ("Canvas").transform;
								startGamePanel.SetParent (canvasTransform, false);
						}
						startGamePanel.gameObject.SetActive (true);
				}
				else {
						Game.instance.getLaunchState = 1;
						startGamePanel.gameObject.SetActive (false);
						// Both branches enable PlayerMode, so wasLastSP does not change the route
						// here.
						if (Game.instance.wasLastSP == 1) {
								GetComponent<PlayerMode> ().enabled = true;
						}
						else {
								GetComponent<PlayerMode> ().enabled = true;
						}
				}
		}
		
		public void OnPressToStart ()
		{
				startGamePanel.gameObject.SetActive (false);
				GetComponent<Story> ().enabled = true;
				enabled = false;
		}
}
