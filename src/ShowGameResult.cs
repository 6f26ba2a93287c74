/*
 * Shows the final result panel, created under the Canvas once and reused, and links it to the
 * game's outcome. OnPlayNext reloads the current scene by index, which starts this flow over,
 * while static fields such as Rules.isSecondLaunch keep their values.
 */
using UnityEngine;
using UnityEngine.Video;
using DoozyUI;
using UnityEngine.UI;

public class ShowGameResult : MonoBehaviour
{
		public Transform gameResultTemplate;
		public Transform gameResultTransform;
		
		private GameResult gameResult;
		
		private void OnEnable() {
				if (gameResultTransform == null) {
						gameResultTransform = Instantiate(gameResultTemplate);
						Transform canvasTransform = GameObject.Find ("Canvas").transform;
						gameResultTransform.SetParent (canvasTransform, false);
				}
				gameResultTransform.gameObject.SetActive(true);
                gameResult = gameResultTransform.GetComponent<GameResult>();
				gameResult.LinkWithData();
		}
		
		private void OnPlayNext() {
				Application.LoadLevel(Application.loadedLevel);
		}
}
