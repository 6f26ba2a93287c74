/*
 * Runs the scenario-presentation step. On enable it shows the scenario panel, created under the
 * Canvas once and reused, and links it to the current scenario. It forwards OnTaskAssigned to the
 * panel. OnPlayPressed hides the panel and enables PlayerAction.
 */
using UnityEngine;
using UnityEngine.Video;
using DoozyUI;
using UnityEngine.UI;

public class PresentScenario : MonoBehaviour
{
		public Transform presentScenarioTemplate;
		public Transform presentScenarioTransform;
    	private ScenarioPanel scenarioPanel;

		private void OnEnable ()
		{
				if (presentScenarioTransform == null) {
						presentScenarioTransform = Instantiate (presentScenarioTemplate);
						Transform canvasTransform = GameObject.Find ("Canvas").transform;
						presentScenarioTransform.SetParent (canvasTransform, false);
				}
				
				presentScenarioTransform.gameObject.SetActive (true);
                scenarioPanel = presentScenarioTransform.GetComponent<ScenarioPanel> ();
				scenarioPanel.LinkCurrentScenario ();
		}
		
		private void OnTaskAssigned ()
		{
				// SendMessage reaches only components on the panel's own object, and with default
				// options it logs an error if none of them has a receiver.
				scenarioPanel.SendMessage ("OnTaskAssigned");
		}
		
		private void OnPlayPressed ()
		{
				presentScenarioTransform.gameObject.SetActive (false);
				GetComponent<PlayerAction> ().enabled = true;
				enabled = false;
		}
}
