/*
 * Shows one event balloon at a time as a single Button. The button is moved, re-skinned and
 * activated for a randomly chosen event of the last selected field. currentEvent records which
 * event the button stands for and drives IsBalloonExist. The component registers with
 * GameManager's EventGenerateManager on Start and unregisters with null on disable. A click starts
 * the event through EventProcessor unless an event or dialog is already active.
 */
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
    /// <summary>
    /// イベントの吹き出しを表示する。
    /// 吹き出しはイベントのPosition（オーブ生成エリアと同じ座標）に出し、押されるとイベントを開始する。
    /// </summary>
    public class EventBalloons : MonoBehaviour, IEventBalloons
    {
        [SerializeField]
        private Button BalloonButton;

        // 表示中の吹き出しのイベント。出ていなければnull
        private EventScriptableObject currentEvent;

        void Start()
        {
            MyLogger.Log("EventBalloons.Start Called.");

            BalloonButton.onClick.AddListener(OnBalloonButtonClicked);
            // Hidden until ShowRandomBalloon picks an event.
            BalloonButton.gameObject.SetActive(false);

            GameManager.Instance.EventGenerateManager.SetEventBalloons(this);
        }

        private void OnDisable()
        {
            MyLogger.Log("EventBalloons.OnDisable Called.");
            GameManager.Instance.EventGenerateManager.SetEventBalloons(null);
        }

        public bool IsBalloonExist
        {
            get
            {
                return this.currentEvent != null;
            }
        }

        /// <summary>
        /// 今いるフィールドのイベントをランダムに選んで吹き出しを出す
        /// </summary>
        public void ShowRandomBalloon()
        {
            // イベント非表示設定なら出さない
            if (!GameManager.Instance.SaveData.EventVisible())
            {
                return;
            }

            Fields field = GameManager.Instance.SaveData.LastSelectedField();
            EventScriptableObject ev = GameManager.Instance.EventDictionary.GetRandomEvent(field);
            if (ev == null)
            {
                MyLogger.LogWarning("EventBalloons : no event for " + field);
                return;
            }

            MyLogger.Log("EventBalloons.ShowRandomBalloon " + ev.EventID);
            // A balloon already shown is replaced here without HideEventBalloon; the same button
            // is reused for the new event.
            this.currentEvent = ev;

            // ev.Position is applied as the button's local position, with z set to 0.
            BalloonButton.transform.localPosition = new Vector3(ev.Position.x, ev.Position.y, 0);
            // Without a thumbnail the button keeps the sprite it already had.
            if (ev.Thumbnail != null && BalloonButton.image != null)
            {
                BalloonButton.image.sprite = ev.Thumbnail;
            }
            BalloonButton.gameObject.SetActive(true);

            SingletonMonoBehaviour<SeManager>.Instance.Play(NameSE.RaiseEvent);
        }

        /// <summary>
        /// 吹き出しが押されたらイベントを開始する
        /// </summary>
        public void BalloonClicked(EventScriptableObject ev)
        {
            if (ev == null)
            {
                return;
            }

            // イベント中やダイアログ表示中は受け付けない
            if (GameManager.Instance.EventProcessor.IsEventProcessing())
            {
                // A rejected click leaves the balloon shown with its event, so it can be clicked
                // again later.
                return;
            }

            if (GameManager.Instance.SceneSwitcher.GetCurrentDialogs().Count > 0)
            {
                return;
            }

            MyLogger.Log("EventBalloons.BalloonClicked " + ev.EventID);
            // The balloon is cleared before EventStart so IsBalloonExist is false while the event
            // runs.
            this.HideEventBalloon();
            GameManager.Instance.EventProcessor.EventStart(ev);
        }

        public void HideEventBalloon()
        {
            this.currentEvent = null;
            BalloonButton.gameObject.SetActive(false);
        }

        private void OnBalloonButtonClicked()
        {
            this.BalloonClicked(this.currentEvent);
        }
    }
}
