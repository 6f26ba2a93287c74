using UnityEngine;
using Unity.Notifications.Android;

/// <summary>
/// Schedules the local notification that tells the player a life has been refilled.
/// </summary>
public class NotificationManager : MonoBehaviour
{
	public string channelId = "lives";
	public string title = "Energy refilled";
	public string text = "Your energy tubes are full again. Come back and play!";

	public void ScheduleLifeRefillNotifcation ()
	{
		// canSendNotifcation is stored inverted: 0 means notifications are on.
		if (Game.instance.canSendNotifcation != 0)
			return;
		AndroidNotification notification = new AndroidNotification ();
		notification.Title = title;
		notification.Text = text;
		notification.FireTime = System.DateTime.Now.AddMinutes (Game.instance.lifeTimer.refillHoursPerOneLife);
		AndroidNotificationCenter.SendNotification (notification, channelId);
	}
}
