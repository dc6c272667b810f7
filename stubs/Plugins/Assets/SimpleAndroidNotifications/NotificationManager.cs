// Stand-in for the Simple Android Notifications plug-in: instead of scheduling phone
// notifications it keeps the scheduled NotificationParams in a list readable by the player and
// tests, and prints each one; CancelAll empties the list.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        private static readonly List<NotificationParams> scheduled = new List<NotificationParams>();
        private static int lastId = 0;

        /// <summary>
        /// Notifications scheduled and not cancelled, oldest first.
        /// </summary>
        public static IReadOnlyList<NotificationParams> Scheduled
        {
            get { return scheduled; }
        }

        /// <summary>
        /// Schedules a notification shown with the app icon after delay; returns its id.
        /// </summary>
        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            var notification = new NotificationParams
            {
                Id = ++lastId,
                Delay = delay,
                Title = title,
                Message = message,
                Ticker = message,
                SmallIcon = smallIcon,
                SmallIconColor = smallIconColor,
                LargeIcon = "app_icon",
            };
            scheduled.Add(notification);

            Debug.Log(string.Format("[Notification] #{0} in {1}s: {2} / {3} ({4})",
                notification.Id, delay.TotalSeconds, title, message, smallIcon));

            return notification.Id;
        }

        public static void CancelAll()
        {
            Debug.Log(string.Format("[Notification] cancel all ({0})", scheduled.Count));
            scheduled.Clear();
        }
    }
}
