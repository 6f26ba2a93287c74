/*
 * Shows the story panel, created under the Canvas once and reused, and waits for OnStoryRead,
 * which hides it and enables PlayerMode. The enabled check ignores OnStoryRead calls that arrive
 * after this step has been left.
 */
using UnityEngine;
using UnityEngine.Video;
using DoozyUI;
using UnityEngine.UI;

public class Story : MonoBehaviour
{
		public Transform showStoryPanelTemplate;
		public Transform showStoryPanel;
    
		void OnEnable ()
		{
				if (showStoryPanel == null) {
						showStoryPanel = Instantiate (showStoryPanelTemplate);
						Transform canvasTransform = GameObject.Find ("Canvas").transform;
						showStoryPanel.SetParent (canvasTransform, false);
				}
				
				showStoryPanel.gameObject.SetActive (true);
		}
		
		public void OnStoryRead ()
		{
				if (enabled == false)
						return;
				showStoryPanel.gameObject.SetActive (false);
				
				GetComponent<PlayerMode> ().enabled = true;
				
				enabled = false;
		}
}
