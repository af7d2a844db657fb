// Stands in for Simple Android Notifications, a device's notification service: a notification is
// printed with the time it falls due, not posted.
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public static class Enums
	{
		public enum NotificationIcon { Coin }
	}

	public static class NotificationManager
	{
		public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, Enums.NotificationIcon smallIcon, bool silent) =>
			Debug.Log("Notification \"" + title + "\" (" + message + ") due " + (DateTime.Now + delay).ToString("yyyy-MM-dd HH:mm"));
	}
}
