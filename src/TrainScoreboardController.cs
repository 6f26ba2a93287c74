/*
 * Mirrors the sibling TrainGame's scores onto a scoreboard: Reinitialize resets it to the game's
 * current and maximum score, and Score pushes the latest score.
 */
using UnityEngine;

public class TrainScoreboardController : MonoBehaviour {
    public Scoreboard scoreboard;

    void Reinitialize()
    {
        TrainGame trainGame = GetComponent<TrainGame>();
        scoreboard.isCableGame = false;
        scoreboard.maxScore = trainGame.maxScore;
        scoreboard.startingScore = trainGame.currentScore;
        scoreboard.Setup();
    }

    void Score()
    {
        scoreboard.SetScore(GetComponent<TrainGame>().currentScore);
    }
}
