/*
 * Runs the reward video ad button. Counted events make the button come down, a click plays a
 * reward video, and the end of the video closes the button and may spawn reward orbs. Scene code
 * supplies the button through SetDougaButton, and a null-object button stands in until then or
 * when null is given. SetDougaButtonControllable switches the whole cycle on or off.
 * EventCountDown counts events, Update closes an unclicked button after LIFETIME seconds, and the
 * ad plug-in's callback ends playback. The flags buttonIsShowing and videoPlaying keep these paths
 * from overlapping.
 */
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// 動画広告ボタンを管理する。
    /// イベントを何回か終えるとボタンが降りてきて、押すと動画広告を再生し、見終わったら報酬オーブを出す。
    /// ボタンはシーン側のDougaButtonが登録し、無ければNullDougaButtonを使う。
    /// </summary>
    public class VideoAdsManager : MonoBehaviour, IVideoAdsManager
    {
        private const float LIFETIME = 20f;     // ボタンが降りている時間
        private const int EVENT_COUNT = 3;      // ボタンが降りてくるまでのイベント回数

        private IDougaButton button;
        private bool buttonControllable;
        private bool buttonIsShowing;
        private bool videoPlaying;
        private float buttonShowStartTime;
        /// <summary>
        /// Counts down from EVENT_COUNT. Only CloseButton resets it, so a partial count survives
        /// SetDougaButtonControllable.
        /// </summary>
        private int eventCountDown = EVENT_COUNT;

        private void Awake()
        {
            MyLogger.Log("VideoAdsManager.Awake");
            button = new NullDougaButton();
        }

        public void SetDougaButton(IDougaButton button)
        {
            MyLogger.Log("VideoAdsManager.SetDougaButton " + button);
            if (button == null)
            {
                this.button = new NullDougaButton();
                return;
            }

            this.button = button;
        }

        public void SetDougaButtonControllable(bool value)
        {
            MyLogger.Log("VideoAdsManager.SetDougaButtonControllable " + value.ToString());
            // Hides the button but leaves eventCountDown alone. If the button was showing, the
            // count is already at or below zero, so the next counted event brings the button down
            // again at once.
            button.Reset();
            buttonIsShowing = false;

            this.buttonControllable = value;
        }

        public void ImageVisible(bool visible)
        {
            if (visible)
            {
                button.ShowImage();
            }
            else
            {
                button.HideImage();
            }
        }

        public void EventCountDown()
        {
            MyLogger.Log("VideoAdsManager.EventCountDown " + eventCountDown);

            if (!buttonControllable)
            {
                return;
            }

            if (buttonIsShowing || videoPlaying)
            {
                return;
            }

            // 前回の報酬オーブが残っている間は数えない
            OrbGenerator rewardGenerator = GameManager.Instance.OrbGenerator.GetRewardBonusOrbGenerator();
            // Events that end while reward orbs are still present or queued are not counted. With
            // EVENT_COUNT 3, the button needs three events after the previous reward is gone.
            if (rewardGenerator.CurrentOrbNumber > 0 || !rewardGenerator.QueueIsEmpty)
            {
                return;
            }

            eventCountDown--;
            if (eventCountDown <= 0)
            {
                ShowButton();
            }
        }

        private void ShowButton()
        {
            MyLogger.Log("VideoAdsManager.ShowButton");
            buttonIsShowing = true;
            // Start of the LIFETIME timeout that Update checks.
            buttonShowStartTime = Time.time;
            button.Down();
        }

        private void CloseButton()
        {
            MyLogger.Log("VideoAdsManager.CloseButton");
            buttonIsShowing = false;
            eventCountDown = EVENT_COUNT;
            button.Up();
        }

        public void DougaButtonClickedCallback()
        {
            MyLogger.Log("VideoAdsManager.DougaButtonClickedCallback called");
            if (!buttonControllable || !buttonIsShowing || videoPlaying)
            {
                return;
            }

            // A click is ignored when the button reports it cannot reward. The button then stays
            // down until the timeout.
            if (!button.CanReward)
            {
                return;
            }

            // 再生中は音を消す
            videoPlaying = true;
            GameManager.Instance.FrontUIManager.VideoAdsPlaying = true;
            // LoadVolume runs after VideoAdsPlaying is set. The sound effect volume is then forced
            // to 0 directly. OnVideoFinished clears the flag and calls LoadVolume again.
            GameManager.Instance.LoadVolume();
            SingletonMonoBehaviour<SeManager>.Instance.Volume = 0;

            AdfurikunUtility.instance.playMovieReward(OnVideoFinished);
        }

        /// <summary>
        /// 動画広告の再生が終わった時に呼ばれる。最後まで見ていれば報酬オーブを出す
        /// </summary>
        private void OnVideoFinished(bool watched)
        {
            MyLogger.Log("VideoAdsManager.OnVideoFinished watched=" + watched);

            Vector2 spawnPos = button.OrbSpawnPosition;

            videoPlaying = false;
            GameManager.Instance.FrontUIManager.VideoAdsPlaying = false;
            GameManager.Instance.LoadVolume();

            // Closing restarts the countdown at EVENT_COUNT whether or not the video was watched.
            CloseButton();

            if (!watched)
            {
                return;
            }

            int rewardOrb = GameManager.Instance.Setting.GetOrbBonus_Reward();
            MyLogger.Log("RewardBonusOrb " + rewardOrb);
            // One GenerateRewardOrb call per orb, all at the same spawn point. A bonus of 0 or
            // less spawns nothing.
            for (int i = 0; i < rewardOrb; i++)
            {
                GameManager.Instance.OrbGenerator.GenerateRewardOrb(new Vector3(spawnPos.x, spawnPos.y, 0));
            }
        }

        private void Update()
        {
            // The timeout is not checked while a video plays, because OnVideoFinished closes the
            // button itself.
            if (!buttonIsShowing || videoPlaying)
            {
                return;
            }

            // Example: a button shown at time 100 closes on the first frame whose Time.time is
            // past 120.
            if (buttonShowStartTime + LIFETIME < Time.time)
            {
                MyLogger.Log("VideoAdsManager.Timeout");
                CloseButton();
            }
        }
    }
}
