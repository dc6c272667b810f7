/*
 * Central singleton that wires the game together. Awake picks debug or release settings, stores
 * references to sibling components and creates the remaining managers. It then configures the
 * event timer and a separately created orb generator object from those settings. Start shows the
 * logo or the initial window unless more than one scene is loaded. Going to the background
 * schedules a notification for when standard orbs would be full; returning grants orbs for the
 * time away and cancels notifications. LoadVolume turns the saved sound switches and the current
 * UI state into BGM and SE volumes.
 */
using System;

using UnityEngine;

namespace naichilab
{
    [RequireComponent(typeof(SceneSwitcher))]
    [RequireComponent(typeof(GlobalSetting))]
    public class GameManager : SingletonMonoBehaviour<GameManager>
    {
        public bool IsDebugMode = false;//デバッグモードの場合はすべてのボタン・ダイアログが表示される
        public bool IsDemoModeForExhibition; //デバッグフラグ展示用コード。特定の行動を起こすと、キャラクター全消しされる。
        public bool IsDemoModeForDebug; //毎回展示用に初期化しなくても自分でリセットして実行する為のモード
        

        /// <summary>
        /// When true, Start shows Windows.SplashLogos first, and LogoDisplayEnded later moves on to
        /// InitialWindow.
        /// </summary>
        [SerializeField]
        private bool EnableLogoScene = false;
        [SerializeField]
        private Windows InitialWindow;
#pragma warning disable 0108
        [SerializeField]
        public Camera StageCamera;
        [SerializeField]
        public Camera UICamera;

        //各インターフェース クラスマネージャー
        #region Manager properties
        public IMessageWindowManager MessageWindowManager { get; private set; }
        public IFrontUIManager FrontUIManager { get; private set; }
        public IVideoAdsManager VideoAdsManager { get; private set; }
        public IWorldSerihuButtonManager WorldSerihuButtonManager { get; private set; }
        public ISceneSwitcher SceneSwitcher { get; private set; }
        public GlobalSetting Setting { get; private set; }
        public ISaveData SaveData { get; private set; }
        public ICharacterManager CharacterManager { get; private set; }

        public IEventGenerateManager EventGenerateManager { get; private set; }
        public IEventGenerateTimer EventGenerateTimer { get; private set; }
        public IEventProcessor EventProcessor { get; private set; }

        public StageCamera StageCameraScript { get; private set; } //カメラの倍率などを管理する
        public IOrbCounter OrbCounter { get; private set; }
        public PlayerPrefsSaveRequestManager PlayerPrefsSaveRequestManager { get; private set; }   //PlayerPrefの保存をリクエス ト、それを一括して実行する。Androidの連続セーブ落ち対策を行うクラス

        public SocialConnectorAdapter SocialConnectorAdapter { get; private set; }  //ソーシャルプロモーションを行う機能
        public CharacterScriptableObjectManager CharacterScriptableObjectManager { get; private set; }   //キャラクターに関するデータを管理する。
        public LocalNotifyController LocalNotifyController { get; private set; }     //ローカルプッシュを保存、キャンセル
        public SerihuDictionary SerihuDictionary { get; private set; }     //セリフを保存する
        public WorldSerihuDictionary WorldSerihuDictionaty { get; private set; }     //惑星ウインドウ用のセリフをキャラクター、フィールド別に保存する
        public EventDictionary EventDictionary { get; private set; }       //イベント用のDictionary。ここからランダムで選出する
        public AdMob AdMob { get; private set; }       //動画広告の表示処理を行う

        public IOrbGeneratorManager OrbGenerator { get; private set; }       //オーブを生成する  GameObject(Sprite)で、実物は別途作成
        public IOrbGenerateTimer OrbGenerateTimer { get; private set; }   //オーブを生成するGameObject.       普通は一定時間に一つ表示する。

        #endregion

        void Awake()
        {
            // Debug mode comes only from SaveData.ForceDebug on this GameObject, overriding the
            // Inspector value. It must be decided before Setting.Initialize, on which every later
            // Setting call depends.
            IsDebugMode = false;
            if (GetComponent<SaveData>().ForceDebug)
            {
                IsDebugMode = true;
            }

            //マネージャ類にSet。必ずこれらのクラスを通してVOを操作する
            MessageWindowManager = new MessageWindowManager();
            FrontUIManager = new FrontUIManager();

            VideoAdsManager = gameObject.AddComponent<VideoAdsManager>();
            WorldSerihuButtonManager = gameObject.AddComponent<WorldSerihuButtonManager>();

            // SceneSwitcher and GlobalSetting are guaranteed by RequireComponent; the other
            // GetComponent lookups expect their components on this same GameObject.
            SceneSwitcher = GetComponent<SceneSwitcher>();
            Setting = GetComponent<GlobalSetting>();
            Setting.Initialize(IsDebugMode);

            SaveData = GetComponent<SaveData>();
            CharacterManager = GetComponent<CharacterManager>();
            CharacterManager.HideCharacter();

            EventGenerateManager = GetComponent<EventGenerateManager>();
            EventGenerateTimer = GetComponent<EventGenerateTimer>();
            // The event timer interval is the event lifetime: 20 s in release, 2 s in debug.
            EventGenerateTimer.SetInterval(Setting.GetEventLifetimeSeconds());
            EventGenerateTimer.SetEventManager(EventGenerateManager);
            EventProcessor = GetComponent<IEventProcessor>();

            StageCameraScript = StageCamera.GetComponent<StageCamera>();
            OrbCounter = GetComponent<IOrbCounter>();

            PlayerPrefsSaveRequestManager = GetComponent<PlayerPrefsSaveRequestManager>();
            SocialConnectorAdapter = GetComponent<SocialConnectorAdapter>();

            CharacterScriptableObjectManager = GetComponent<CharacterScriptableObjectManager>();
            LocalNotifyController = GetComponent<LocalNotifyController>();
            SerihuDictionary = GetComponent<SerihuDictionary>();
            WorldSerihuDictionaty = GetComponent<WorldSerihuDictionary>();
            EventDictionary = GetComponent<EventDictionary>();

            AdMob = GetComponent<AdMob>();

            // Orb generation lives on its own GameObject named OrbGenerator, which carries the
            // manager, MoveToBackgroundOrigin and the timer.
            GameObject orbG = new GameObject("OrbGenerator");
            OrbGenerator = orbG.AddComponent<OrbGeneratorManager>();
            // The arguments are the same in release and debug, since the debug settings forward
            // these values: standard 120, event 20 × 3 = 60, field change 60 × 3 = 180, reward
            // 240.
            OrbGenerator.SetMaxOrbNumber(new OrbNumber(Setting.GetStandardOrbMaxNumber(), Setting.GetOrbBonus_Event() * 3, Setting.GetOrbBonus_FieldChange() * 3, Setting.GetOrbBonus_Reward()));
            OrbGenerator.LoadOrbPrefab();
            orbG.AddComponent<MoveToBackgroundOrigin>();
            OrbGenerateTimer = orbG.AddComponent<OrbGenerateTimer>();
            // Active generation interval, 3 s in release.
            OrbGenerateTimer.SetInterval(Setting.GetOrbGenerateIntervalSeconds());
            OrbGenerateTimer.SetOrbGenerator(OrbGenerator);
        }

        void Start()
        {
            LoadVolume();

            // With more than one scene loaded, the current window is left as it is.
            if (SceneSwitcher.IsMultipleSceneLoaded())
            {
                //  広告からの帰還
            }
            else if (EnableLogoScene)
            {
                SceneSwitcher.ChangeWindow(Windows.SplashLogos);
            }
            else
            {
                SceneSwitcher.ChangeWindow(InitialWindow);
            }
        }

        public void LogoDisplayEnded()
        {
            SceneSwitcher.ChangeWindow(InitialWindow);
        }

        /// <summary>
        /// Returns the seconds until standard orbs reach the maximum at the background rate.
        /// Example: max 120 with 90 held gives 30 missing × 30 s = 900. At or above the max it
        /// returns 0, which skips the notification.
        /// </summary>
        public int GainSleepBonusMaxTime()
        {
            int count = OrbGenerator.GetOrbNumber().StandardOrb;
            int max = Setting.GetStandardOrbMaxNumber();
            int sa = max - count;

            if (sa <= 0)
            {
                return 0;
            }
            else
            {
                int sec = (int)(sa * GameManager.Instance.Setting.GetNonActiveOrbGenerateIntervalSeconds());
                MyLogger.Log(string.Format("{0}秒でMAXになります。", sec));
                return sec;
            }
        }


        /// <summary>
        /// Elapsed time is the difference in seconds since midnight plus the whole-day difference
        /// between the dates; a negative total gets one day added. Example: 23:00 and then 01:00
        /// the next day gives 3600 − 82800 + 86400 = 7200 s, which at 30 s per orb is 240 orbs
        /// after truncation.
        /// </summary>
        public void GainSleepBonusOrb()
        {
            DateTime last = GameManager.Instance.SaveData.LastUpdated();
            DateTime now = System.DateTime.Now;

            float beforeSeconds = last.Hour * 60 * 60 + last.Minute * 60 + last.Second;
            float nowSeconds = now.Hour * 60 * 60 + now.Minute * 60 + now.Second;

            float passedSeconds = nowSeconds - beforeSeconds + (float)(now.Date - last.Date).TotalSeconds;
            if (passedSeconds < 0)
            {
                passedSeconds += 24 * 60 * 60;
            }

            int kakuToku = (int)(passedSeconds / GameManager.Instance.Setting.GetNonActiveOrbGenerateIntervalSeconds());
            // The count is passed to SaveData.CurrentOrb under the standard-bonus key.
            GameManager.Instance.SaveData.CurrentOrb("OrbGenerator_Standard_Bonus", kakuToku);

            MyLogger.Log(string.Format("Sleep Bonus : SpendTime={0} GainedBonusOrb={1}", passedSeconds, kakuToku));
        }

        public void GainFieldChangeBonusOrb()
        {
            // A fixed bonus, 60 in release, passed under the field-change key.
            int kakuToku = GameManager.Instance.Setting.GetOrbBonus_FieldChange();
            GameManager.Instance.SaveData.CurrentOrb("OrbGenerator_FieldChangeBonus_Bonus", kakuToku);

            MyLogger.Log(string.Format("Field change bonus : {0}", kakuToku));

        }

        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                // Going to the background closes a dialog, then schedules a local push for when
                // orbs would be full, with text in the device's language.
                SceneSwitcher.CloseDialog();
                Debug.Log("バックグランドに移行したよ");
                int sec = GainSleepBonusMaxTime();
                if (sec > 0)
                {
                    if (LanguageDetecter.IsJapanese)
                    {
                        LocalNotifyController.AddLocalPush("オーブが溜まったよ", "回収して息子を育てよう", sec);
                    }
                    else
                    {
                        LocalNotifyController.AddLocalPush("The orbs have piled up.", "Let's raise the boy!", sec);
                    }
                }
            }
            else
            {
                Debug.Log("バックグランドから復帰したよ");
                // On return the bonus is granted before notifications are cancelled. Orbs are
                // generated up to the saved count only on the Field window with no dialogs open.
                GainSleepBonusOrb();
                LocalNotifyController.CancelAllNotifications();

                var currentWindow = SceneSwitcher.GetCurrentWindow();
                if (currentWindow != null && currentWindow == Windows.Field && SceneSwitcher.GetCurrentDialogs().Count == 0)
                {
                    OrbGenerator.GenerateUpToLastSaved();
                }
            }
        }

        /// <summary>
        /// BGM drops to 0 when disabled, during world serihu or while video ads play. SE drops to 0
        /// only when disabled or during world serihu, not during ads. Otherwise both use the
        /// setting volumes, 1 in release.
        /// </summary>
        public void LoadVolume()
        {
            BgmManager.Instance.TargetVolume = SaveData.EnableBGM ? Instance.Setting.BGMVolume : 0;
            if (GameManager.Instance.FrontUIManager.WorldSerihuProcessing)
            {
                BgmManager.Instance.TargetVolume = 0;
            }
            if (GameManager.Instance.FrontUIManager.VideoAdsPlaying)
            {
                BgmManager.Instance.TargetVolume = 0;
            }
            BgmManager.Instance.SetVolumeImmediately();

            SeManager.Instance.Volume = SaveData.EnableSE ? Instance.Setting.SEVolume : 0;
            if (GameManager.Instance.FrontUIManager.WorldSerihuProcessing)
            {
                SeManager.Instance.Volume = 0;
            }
            MyLogger.Log(string.Format("Volume BGM={0} ,SE={1}", BgmManager.Instance.TargetVolume, SeManager.Instance.Volume));
        }
    }
}
