using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the main scene in the player, as Player/Program.cs does.</summary>
static class TestKit
{
	public static string NewDataFolder()
	{
		return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	}

	public static Player Start(string data = null, int seed = 1)
	{
		return new Player(MainScene.Build, seed, data ?? NewDataFolder());
	}

	/// <summary>A later launch of the same install: the app quits, then starts on the same data.</summary>
	public static Player Relaunch(Player player, int seed = 1)
	{
		player.Quit();
		return Start(Application.persistentDataPath, seed);
	}

	public static bool Shows(this Player player, string target) { return player.Find(target) != null; }

	public static void NoErrors()
	{
		Assert.Empty(Runtime.Exceptions);
	}
}
