/*
 * Computes how long field changes stay locked after the last change. RemainSeconds is the
 * configured interval minus the seconds elapsed since the saved change time, and it becomes
 * negative once the lock has passed. GetRemainTimeText clamps that value to zero and formats it as
 * mm:ss.
 */
using System;

namespace naichilab
{
    public class FieldChangeRemainTime
    {
        public static bool IsLocked
        {
            get { return RemainSeconds > 0; }
        }

        public static float RemainSeconds
        {
            get
            {
                DateTime openTime = SingletonMonoBehaviour<GameManager>.Instance.SaveData.LastFieldChanged();
                TimeSpan ts = DateTime.Now - openTime;
                var settingTime = SingletonMonoBehaviour<GameManager>.Instance.Setting.GetFieldChangeIntervalSeconds();
                settingTime = settingTime - (float)ts.TotalSeconds;
                return settingTime;
            }
        }

        public static string GetRemainTimeText()
        {
            float remainSeconds = RemainSeconds;
            if (remainSeconds <= 0)
            {
                remainSeconds = 0;
            }
            // The seconds are truncated and only the Minutes and Seconds parts are printed. For
            // example, 125.7 gives "02:05", and 3700 gives "01:40" because its one hour is not
            // shown.
            TimeSpan lockTimeSpan = new TimeSpan(0, 0, (int)remainSeconds);
            return string.Format("{0:00}:{1:00}", lockTimeSpan.Minutes, lockTimeSpan.Seconds);
        }
    }
}
