using GameAnalyticsSDK;

/// <summary>
/// Design events for analytics; callers build the event id in EventString or AlienString.
/// </summary>
public static class GAManager
{
	public static string EventString = "";
	public static string AlienString = "";

	public static void SendDesignEvent (string eventName)
	{
		GameAnalytics.NewDesignEvent (eventName);
	}
}
