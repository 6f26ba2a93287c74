/*
 * Builds the multiplayer game once setup is done: it shows loading, generates the game, starts
 * CharacterSetup (whose enable stops the loading indicator), refreshes the HUD and disables
 * itself.
 */
using UnityEngine;

public class SetupGame : MonoBehaviour
{

		void OnEnable ()
		{
		}
		
		public void OnFinishConfig ()
		{
				Game.instance.showLoading();
				Game.instance.GenerateGame ();
				GetComponent<CharacterSetup> ().enabled = true;
				Game.instance.gameObject.GetComponent<SimpleHUDUpdater> ().updateUI ();
				enabled = false;
		}
}
