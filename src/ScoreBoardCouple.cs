/*
 * Connects CouplingGame to the Scoreboard: Reinitialize builds one indicator per target move, and
 * Score, sent by MoveDone, fills them to currentMoves.
 */
using UnityEngine;

public class ScoreBoardCouple : MonoBehaviour {

    public Scoreboard scoreboard;

    void Reinitialize() {

        CouplingGame script = GetComponent<CouplingGame>();
        scoreboard.isCableGame = false;
        scoreboard.maxScore = script.targetMoves;
        scoreboard.startingScore = script.currentMoves;

        scoreboard.Setup();

    }

    void Score() {
        Debug.Log("Scoreeee");
        scoreboard.SetScore(GetComponent<CouplingGame>().currentMoves);
    }
}
