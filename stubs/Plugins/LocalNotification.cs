// Stand-in for the phone's local notification plugin: there is no phone here, so a notification
// is written as one line to standard output with its id, delay, title and message.
using UnityEngine;

public static class LocalNotification {
	public enum NotificationExecuteMode { Inexact }

	public static void SendNotification (int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode) {
		System.Console.WriteLine ("notification " + id + " in " + delay + " s: " + title + " - " + message);
	}
}
