/*
 * Copies the cable game's target and pad order into a Scoreboard when a round is set up, and
 * updates its score after each correct move.
 */
using UnityEngine;

public class ScoreBoardCable : MonoBehaviour
{
    public Scoreboard scoreboard;
    void Reinitialize()
    {

        CablePlugGame _game = GetComponent<CablePlugGame>();
        scoreboard.isCableGame = true;

        scoreboard.maxScore = _game.targetMoves;
        scoreboard.startingScore = _game.currentMoves;
        // scoreboard.ColorArray must hold at least TargetNumber.Length entries.
        for (int i = 0; i < _game.TargetNumber.Length; i++)
            scoreboard.ColorArray[i] = _game.TargetNumber[i];

        scoreboard.Setup();

    }

    void Score()
    {
        Debug.Log("Scoreeee");
        scoreboard.SetScore(GetComponent<CablePlugGame>().currentMoves);
    }
}
