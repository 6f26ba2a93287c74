/*
 * Connects a PowerTapManager on the same object to a Scoreboard: Reinitialize sets the board's
 * maximum and starting score from the manager, and Score pushes the current move count.
 */
using UnityEngine;

public class PowerTapScoreboard : MonoBehaviour {

	public Scoreboard scoreboard;
	// Use this for initialization
	void Reinitialize () 
	{
		PowerTapManager powerTapper = GetComponent<PowerTapManager>();
		scoreboard.isCableGame = false;
		scoreboard.maxScore = powerTapper.rangeDifficulty;
		scoreboard.startingScore = powerTapper.currentMoves;
		scoreboard.Setup();
	}
	
	void Score () 
	{
		scoreboard.SetScore(GetComponent<PowerTapManager>().currentMoves);
	}
}
