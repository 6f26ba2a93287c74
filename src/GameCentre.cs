using UnityEngine;

/// <summary>
/// Reports minigame unlocks as achievements and the marathon's best score to the leaderboard.
/// </summary>
public class GameCentre : MonoBehaviour
{
	public string achievementPrefix = "unlock_minigame_";
	public string leaderboardId = "marathon_high_score";

	/// <summary>
	/// Callers pass the unlocked count before it grows, so the game being unlocked is the next one.
	/// </summary>
	public void ReportAchievement (int unlockedCount)
	{
		Social.ReportProgress (achievementPrefix + (unlockedCount + 1), 100.0, success => Debug.Log ("Achievement reported: " + success));
	}

	public void ReportLeaderBoardScore (int score)
	{
		Social.ReportScore (score, leaderboardId, success => Debug.Log ("Score reported: " + success));
	}
}
