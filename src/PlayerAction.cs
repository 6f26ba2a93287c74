/*
 * Runs the action step of a turn. On enable it shows the action panel, created under the Canvas
 * once and reused, and links it to the current data. When an action is reported and Game marks the
 * turn as played, it moves on to the next player. After all players have cycled, it finishes the
 * scenario turn, hides the panel and enables ScenarioResult.
 */
using UnityEngine;
using UnityEngine.Video;
using DoozyUI;
using UnityEngine.UI;

public class PlayerAction : MonoBehaviour
{
		public Transform playerActionTemplate;
		public Transform playerActionTransform;

    	private PlayerActions playerAction;
    	private ScenarioPanel scenarioPanel;
  
		private void OnEnable()
		{
			if (playerActionTransform == null) {
				playerActionTransform = Instantiate (playerActionTemplate);
				Transform canvasTransform = GameObject.Find ("Canvas").transform;
				playerActionTransform.SetParent (canvasTransform, false);
			}
			playerActionTransform.gameObject.SetActive (true);
            playerAction = playerActionTransform.GetComponent<PlayerActions> ();
			playerAction.LinkWithData ();
		}
		
		private void OnActionPerformed() {
				if (Game.instance.isTurnPlayed) {
						Game.instance.NextPlayer();
				}
		}
		
		private void OnCycledPlayers() {
				if (enabled == false) return;
				// FinishTurn runs before ScenarioResult is enabled, so the result panel links data
				// from the finished turn.
				Game.instance.currentScenario.FinishTurn();
			playerActionTransform.gameObject.SetActive (false);
				GetComponent<ScenarioResult>().enabled = true;
				enabled = false;
    	}
		
		private void OnChangedPlayer() {
				if (enabled == false) return;
				playerAction.LinkWithData();
		}
}
