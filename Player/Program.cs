// The start: hands the main scene to the stand-in player.
public static class Program
{
	public static int Main(string[] args)
	{
		return UnityEngine.Player.Main(MainScene.Build, args);
	}
}
