/*
 * Supplies timing, orb count and volume settings through IGlobalSetting. GlobalSetting is the
 * component the game reads: Initialize picks a debug or release implementation, and every getter
 * forwards to it. Initialize must therefore run before any getter, or the null Setting throws. The
 * debug implementation reuses the release values except for three shorter timings, and the release
 * one returns constants.
 */
using UnityEngine;

namespace naichilab
{
    public class GlobalSetting : MonoBehaviour, IGlobalSetting
    {
        /// <summary>
        /// Null until Initialize runs; each call to Initialize replaces it.
        /// </summary>
        IGlobalSetting Setting
        {
            get;
            set;
        }

        public void Initialize(bool isDebugMode)
        {
            if (isDebugMode)
            {
                Setting = new GlobalSetting_Debug();
            }
            else
            {
                Setting = new GlobalSetting_Release();
            }
        }

        #region implemented
        public float GetOrbGenerateTotalSeconds()
        {
            return Setting.GetOrbGenerateTotalSeconds();
        }

        public float GetOrbGenerateIntervalSeconds()
        {
            return Setting.GetOrbGenerateIntervalSeconds();
        }

        public float GetNonActiveOrbGenerateIntervalSeconds()
        {
            return Setting.GetNonActiveOrbGenerateIntervalSeconds();
        }

        public int GetStandardOrbMaxNumber()
        {
            return Setting.GetStandardOrbMaxNumber();
        }

        public int GetOrbBonus_FieldChange()
        {
            return Setting.GetOrbBonus_FieldChange();
        }

        public int GetOrbBonus_Event()
        {
            return Setting.GetOrbBonus_Event();
        }

        public int GetOrbBonus_Reward()
        {
            return Setting.GetOrbBonus_Reward();
        }

        public float GetFieldChangeIntervalSeconds()
        {
            return Setting.GetFieldChangeIntervalSeconds();
        }

        public float GetEventLifetimeSeconds()
        {
            return Setting.GetEventLifetimeSeconds();
        }

        public float GetEventRaiseIntervalSeconds()
        {
            return Setting.GetEventRaiseIntervalSeconds();
        }

        public float BGMVolume
        {
            get { return Setting.BGMVolume; }
        }

        public float SEVolume
        {
            get { return Setting.SEVolume; }
        }

        #endregion
    }



    /// <summary>
    /// Forwards orb counts, orb intervals and volumes to one shared static release instance, and
    /// overrides only the three timings below.
    /// </summary>
    public class GlobalSetting_Debug : IGlobalSetting
    {
        private static IGlobalSetting Setting = new GlobalSetting_Release();

        public float GetOrbGenerateTotalSeconds()
        {
            return Setting.GetOrbGenerateTotalSeconds();
        }

        public float GetOrbGenerateIntervalSeconds()
        {
            return Setting.GetOrbGenerateIntervalSeconds();
        }

        public float GetNonActiveOrbGenerateIntervalSeconds()
        {
            return Setting.GetNonActiveOrbGenerateIntervalSeconds();
        }

        public int GetStandardOrbMaxNumber()
        {
            return Setting.GetStandardOrbMaxNumber();
        }

        public int GetOrbBonus_FieldChange()
        {
            return Setting.GetOrbBonus_FieldChange();
        }

        public int GetOrbBonus_Event()
        {
            return Setting.GetOrbBonus_Event();
        }

        public int GetOrbBonus_Reward()
        {
            return Setting.GetOrbBonus_Reward();
        }

        public float GetFieldChangeIntervalSeconds()
        {
            // 4 s instead of the release 300 s.
            return 4;
        }

        public float GetEventLifetimeSeconds()
        {
            // 2 s against 20 s in release; GameManager also uses this as the event timer interval.
            return 2;
        }

        public float GetEventRaiseIntervalSeconds()
        {
            // 2 s against 20 s in release.
            return 2;
        }

        public float BGMVolume
        {
            get { return Setting.BGMVolume; }
        }

        public float SEVolume
        {
            get { return Setting.SEVolume; }
        }
    }

    public class GlobalSetting_Release : IGlobalSetting
    {
        /// <summary>
        /// Equals StandardOrbMaxNumber × OrbGenerateIntervalSeconds: 120 × 3 = 360 s.
        /// </summary>
        private const float OrbGenerateTotalSeconds = 360f;

        private const float OrbGenerateIntervalSeconds = 3f;
        /// <summary>
        /// Background rate used by the sleep bonus and the full-orb notification: one orb per 30 s,
        /// ten times slower than the 3 s active interval.
        /// </summary>
        private const float NonActiveOrbGenerateIntervalSeconds = 30f;
        private const int StandardOrbMaxNumber = 120;
        /// <summary>
        /// GameManager multiplies this and OrbBonus_Event by 3 when it sets the orb limits, giving
        /// 180 and 60.
        /// </summary>
        private const int OrbBonus_FieldChange = 60;
        private const int OrbBonus_Event = 20;
        private const int OrbBonus_Reward = 240;

        private const float FieldChangeIntervalSeconds = 300;
        private const float EventLifetimeSeconds = 20;
        private const float EventRaiseIntervalSeconds = 20;

        private const int NeedOrbCountForEvolution = 100;


        public float GetOrbGenerateTotalSeconds()
        {
            return OrbGenerateTotalSeconds;
        }

        public float GetOrbGenerateIntervalSeconds()
        {
            return OrbGenerateIntervalSeconds;
        }

        public float GetNonActiveOrbGenerateIntervalSeconds()
        {
            return NonActiveOrbGenerateIntervalSeconds;
        }

        public int GetStandardOrbMaxNumber()
        {
            return StandardOrbMaxNumber;
        }

        public int GetOrbBonus_FieldChange()
        {
            return OrbBonus_FieldChange;
        }

        public int GetOrbBonus_Event()
        {
            return OrbBonus_Event;
        }

        public int GetOrbBonus_Reward()
        {
            return OrbBonus_Reward;
        }

        public float GetFieldChangeIntervalSeconds()
        {
            return FieldChangeIntervalSeconds;
        }

        public float GetEventLifetimeSeconds()
        {
            return EventLifetimeSeconds;
        }

        public float GetEventRaiseIntervalSeconds()
        {
            return EventRaiseIntervalSeconds;
        }

        /// <summary>
        /// Full volume, used by LoadVolume when BGM or SE are enabled.
        /// </summary>
        public float BGMVolume
        {
            get { return 1; }
        }

        public float SEVolume
        {
            get { return 1; }
        }
    }
}
