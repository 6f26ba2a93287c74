using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Minigame difficulty: the single-player ramp by level, the expert toggle, mutations, and in
/// multiplayer the skills of eliminated players.
/// </summary>
public class DifficultyManager : MonoBehaviour
{
	public bool isMutated;
	public bool isExperLevel;
	public List<int> charactersEliminated = new List<int> ();

	[Header("Single player ramp")]
	public int mediumFromLevel = 4;
	public int hardFromLevel = 8;
	public int mutationFromLevel = 6;
	public int mutationChance = 30;

	public MiniGame.Difficulty Get_MG_Difficulty ()
	{
		return DifficultyForLevel (Game.instance.SP_PlayedGames);
	}

	public MiniGame.Difficulty DifficultyForLevel (int level)
	{
		if (level >= hardFromLevel)
			return MiniGame.Difficulty.HARD;
		if (level >= mediumFromLevel)
			return MiniGame.Difficulty.MEDIUM;
		return MiniGame.Difficulty.EASY;
	}

	/// <summary>
	/// Called after a won level: shows the next level's difficulty, whether it got faster, and
	/// draws whether the next level is mutated.
	/// </summary>
	public void checkSurvivalMutation ()
	{
		int next = Game.instance.SP_PlayedGames + 1;
		MGSwitcherUITweener switcher = Game.instance.singlePlayerScript.SPSwitcherUI;
		switcher.setDiffultyUI (DifficultyForLevel (next).ToString ());
		switcher.fasterText.SetActive (DifficultyForLevel (next) > DifficultyForLevel (next - 1));
		isMutated = next >= mutationFromLevel && Random.Range (0, 100) < mutationChance;
	}

	public void resetMutation ()
	{
		isMutated = false;
	}

	void setExpertLevel ()
	{
		isExperLevel = true;
	}

	void setNormalLevel ()
	{
		isExperLevel = false;
	}
}
