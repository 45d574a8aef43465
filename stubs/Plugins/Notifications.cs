// Stand-in for the Etcetera Android plugin's local notifications: keeps and logs the pending ones.
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroid {
	public static List<string> notifications = new List<string>();

	public static void cancelAllNotifications () {
		notifications.Clear();
		Debug.Log("Notifications cancelled");
	}

	public static int scheduleNotification (long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode) {
		notifications.Add("in " + secondsFromNow + " s: " + title + ": " + subtitle);
		Debug.Log("Notification scheduled " + notifications[notifications.Count - 1]);
		return notifications.Count;
	}
}
