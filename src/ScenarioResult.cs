/*
 * Runs the end-of-round step. On enable it shows the round-result panel, created under the Canvas
 * once and reused, and links it to the round's data. OnNextPressed advances Game to the next
 * scenario and returns to PresentScenario. CheckGameOver decides whether the match ends; if it
 * does, it sets humansWin and hands off to ShowGameResult.
 */
using UnityEngine;
using UnityEngine.Video;
using DoozyUI;
using UnityEngine.UI;

public class ScenarioResult : MonoBehaviour
{
		public Transform scenarioResultTemplate;
		public Transform scenarioResultTransform;
		
		private RoundResult roundResult;
		
		private void OnEnable() {
				if (scenarioResultTransform == null) {
						scenarioResultTransform = Instantiate(scenarioResultTemplate);
						Transform canvasTransform = GameObject.Find ("Canvas").transform;
						scenarioResultTransform.SetParent (canvasTransform, false);
				}
				scenarioResultTransform.gameObject.SetActive(true);
                roundResult = scenarioResultTransform.GetComponent<RoundResult>();
				roundResult.LinkWithData();
		}
		
		private void OnNextPressed() {
				if (enabled == false) return;
				
				scenarioResultTransform.gameObject.SetActive(false);
				// NextScenario runs before PresentScenario is enabled, so that step links the new
				// scenario.
				Game.instance.NextScenario();
				enabled = false;
				GetComponent<PresentScenario>().enabled = true;
		}
		
		private void GoToEnding() {
				scenarioResultTransform.gameObject.SetActive(false);
				enabled = false;
				GetComponent<ShowGameResult>().enabled = true;				
		}
		
		private void CheckGameOver() {
				// Condicion Gana Alien
				if (Game.instance.currentScenario.shipDestroyed) {
						Debug.Log("Alien WINS");
						Game.instance.humansWin = false;
						GoToEnding();
						return;
				}

				if (Game.instance.alienKilled) {
					Debug.Log("Humans WIN");
					Game.instance.humansWin = true;
					GoToEnding();
					return;
				}
				
				// The checks run in order and the first match ends the game: ship destroyed, alien
				// killed, two or fewer alive, three or fewer with a living secondary alien, last
				// turn.
				int alive = 0;
				foreach (var character in Game.instance.characters) {
						if (character.isAlive)
								alive++;
				}
				
				if (alive <= 2) {
						Game.instance.humansWin = false;
						GoToEnding();
						return;
				}
				
				// E.g. with 3 alive and a living secondary alien, the alien side wins even on the
				// final turn.
				if (alive <= 3){
					if (Game.instance.currentSecondaryAlien != null && Game.instance.currentSecondaryAlien.isAlive){
						Game.instance.humansWin = false;
						GoToEnding();
						return;
					}
				}

				// Condicion humanos ganaron
				if (Game.instance.currentTurn == Game.instance.turns) {
						Game.instance.humansWin = true;
						GoToEnding();
				}
		}
}
