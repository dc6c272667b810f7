/*
 * Schedules and cancels local Android notifications, scheduling only when the saved settings
 * enable them.
 */
using Assets.SimpleAndroidNotifications;
using System;
using UnityEngine;

namespace naichilab
{
	public class LocalNotifyController : MonoBehaviour
	{
		public void AddLocalPush(string title, string message, int sec)
		{
			MyLogger.Log("LocalNotifyController.AddLocalPush sec=" +sec);

			// Returns before scheduling when disabled; the call is still logged above.
			if( ! SingletonMonoBehaviour<GameManager>.Instance.SaveData.EnableNotification) { return; }

			// sec becomes the delay before the notification appears, with the app icon, a blue
			// tint and a star icon.
			NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(sec), title,
				 message, new Color(0f, 0.6f, 1f),
				 NotificationIcon.Star);
		}

		public void CancelAllNotifications()
		{
			MyLogger.Log("LocalNotifyController.CancelAllNotifications()");
			NotificationManager.CancelAll();
		}
	}
}
