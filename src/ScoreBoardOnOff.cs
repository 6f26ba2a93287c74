/*
 * Mirrors OnOffGame progress on a Scoreboard: Reinitialize sets its range from targetMoves, and
 * Score updates it after each correct tap.
 */
using UnityEngine;

public class ScoreBoardOnOff : MonoBehaviour {
	public Scoreboard scoreboard;

	void Reinitialize(){
		OnOffGame game = GetComponent<OnOffGame>();
		scoreboard.isCableGame = false;
		scoreboard.maxScore = game.targetMoves;
		scoreboard.startingScore = game.currentMoves;
		scoreboard.Setup();
	}

	void Score(){
		Debug.Log ("Scoreeee");
		scoreboard.SetScore(GetComponent<OnOffGame>().currentMoves);
	}
}
