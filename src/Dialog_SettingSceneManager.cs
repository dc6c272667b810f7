/*
 * Drives the settings dialog. Start loads the BGM, sound-effect and notification toggles from the
 * save data, and their change handlers write each toggle back, reloading the volume for the two
 * sound toggles. TitleClicked counts rapid taps on the title, shows a countdown for the last
 * three, and deletes all save data on the twentieth. OpeningButtonClick reads the same count: when
 * it stands at nineteen it grants the cheat instead of opening the Opening window.
 */
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
    /// <summary>
    /// Dialog_Settingを表示しているシーンにアタッチして下さい。
    /// </summary>
    public class Dialog_SettingSceneManager : SingletonMonoBehaviour<Dialog_SettingSceneManager>
    {
        #region Serialize Field

        [SerializeField]
        private Toggle BgmToggle;

        [SerializeField]
        private Toggle SeToggle;

        [SerializeField]
        private Toggle NotificationToggle;

        #endregion

        #region Title method

        /// <summary>
        /// Holds the Time.time of the previous title tap. It starts at 0, so any tap more than 3 s
        /// into play resets a count that is already 0.
        /// </summary>
        private float lastTapTime = 0; // ダブルタップのチェックに使用
        private int tapCount = 0; // 同上
        /// <summary>
        /// Seconds allowed between title taps; a longer gap restarts the count.
        /// </summary>
        private const int INTERVAL = 3; // ダブルタップを連打と見なすクリック感覚間隔
        private const int COUNT = 20; // 連打カウント
        /// <summary>
        /// Taps from COUNT - COUNTDOWN = 17 onward show the remaining number, so taps 17, 18 and 19
        /// show 3, 2 and 1.
        /// </summary>
        private const int COUNTDOWN = 3; // リセットまで残り3でカウントダウン表示

        #endregion

        #region MonoBehaviour

        private void Start()
        {
            BgmToggle.isOn = GameManager.Instance.SaveData.EnableBGM;
            SeToggle.isOn = GameManager.Instance.SaveData.EnableSE;
            NotificationToggle.isOn = GameManager.Instance.SaveData.EnableNotification;
        }

        #endregion

        #region Button Events

        public void CloseButtonClick()
        {
            GameManager.Instance.SceneSwitcher.CloseDialog();
        }

        public void OpeningButtonClick()
        {
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");

            // 19回後でもう一度ボタンを押すとチート付与（強制デバッグモード）
            if (tapCount == COUNT - 1)
            {
                // tapCount only grows in TitleClicked, so this branch needs 19 title taps, each
                // within 3 s of the last, before this button is pressed; the count is then
                // cleared. Any other count opens the Opening window.
                GameManager.Instance.SaveData.PossessionOrb(1000000);
                GameManager.Instance.SaveData.ForceDebug = true;
                GameManager.Instance.MessageWindowManager.Write("ちーと 100まん おーぶ ふよ しました。きょうせい でばっぐもーど オン。");
                tapCount = 0;
            }
            else
            {
                GameManager.Instance.SceneSwitcher.ChangeWindow(Windows.Opening);
            }
        }

        public void WriteReviewButtonClick()
        {
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");
            GameManager.Instance.SocialConnectorAdapter.OpenStore();
        }

        public void PrivacyPolicyButtonClick()
        {
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");
            GameManager.Instance.SocialConnectorAdapter.OpenPrivacyPolicy();
        }

        public void BgmToggleIsOnChanged()
        {
            GameManager.Instance.SaveData.EnableBGM = BgmToggle.isOn;
            // LoadVolume runs after the flag is stored, so the new setting takes effect at once;
            // the SE toggle below does the same.
            GameManager.Instance.LoadVolume();
        }

        public void SeToggleIsOnChanged()
        {
            GameManager.Instance.SaveData.EnableSE = SeToggle.isOn;
            GameManager.Instance.LoadVolume();
        }

        public void NotificationToggleIsOnChanged()
        {
            // Only stored; no other call is made here.
            GameManager.Instance.SaveData.EnableNotification = NotificationToggle.isOn;
        }
        #endregion

        /// <summary>
        /// Titleで使用：連続クリックでセーブデータリセット
        /// Since single tap is valid operation, execute process on event trigger instead of using onClick.
        /// </summary>
        public void TitleClicked()
        {
            // A gap of more than INTERVAL seconds since the last tap restarts counting. If the
            // dropped count had reached the countdown range of 17 or more, the player is told the
            // count was reset.
            if (lastTapTime + INTERVAL < Time.time)
            {
                if (tapCount >= COUNT - COUNTDOWN)// COUNTDOWN 以下だとカウントしない仕様
                {
                    // リセットのカウントがリセットされました。
                    GameManager.Instance.MessageWindowManager.Write("リセットまでのカウントはリセットされました");
                }
                tapCount = 0;
            }
            lastTapTime = Time.time;
            tapCount++;

            // For example, after 16 quick taps the 17th shows "のこり 3", and the 20th stops the BGM
            // immediately, deletes all save data and returns to Title.
            if (tapCount >= COUNT)
            {
                SingletonMonoBehaviour<BgmManager>.Instance.StopImmediately();
                GameManager.Instance.SaveData.DeleteAll();
                GameManager.Instance.SceneSwitcher.ChangeWindow(Windows.Title); //タイトルに戻る(Title以外で使用する場合は要変更）
            }
            else if (tapCount >= COUNT - COUNTDOWN) // リセットまで残りCOUNTDOWNでカウントダウン表示
            {
                // リセットまで のこり3
                GameManager.Instance.MessageWindowManager.Write("リセットまで のこり " + ((COUNT - tapCount)).ToString());
            }
        }
    }
}
