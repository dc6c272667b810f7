/*
 * Drives the video-ad button. It registers itself with GameManager's VideoAdsManager on Start and
 * unregisters with null on disable. Down, Up and Reset fire animator triggers and keep isDown and
 * the button's interactable state in step, so CanReward is true only while the button is down and
 * clickable. A click is forwarded to VideoAdsManager's callback.
 */
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
    /// <summary>
    /// 動画広告ボタン。アニメーションで降りてきて、押されたらVideoAdsManagerに伝える
    /// </summary>
    public class DougaButton : MonoBehaviour, IDougaButton
    {
        [SerializeField]
        private Animator anim;

        [SerializeField]
        private Button button;

        [SerializeField]
        private Image buttonImage;

        [SerializeField]
        private Vector2 orbSpawnPosition;   // 報酬オーブの出現位置（オーブ生成エリアの座標）

        private bool isDown;

        void Start()
        {
            MyLogger.Log("DougaButton.Start Called.");

            GameManager.Instance.VideoAdsManager.SetDougaButton(this);
            // Starts unclickable; only Down makes it interactable.
            button.interactable = false;
        }

        private void OnDisable()
        {
            MyLogger.Log("DougaButton.OnDisable Called.");
            GameManager.Instance.VideoAdsManager.SetDougaButton(null);
        }

        public bool CanReward
        {
            get
            {
                return isDown;
            }
        }

        public Vector2 OrbSpawnPosition
        {
            get
            {
                return orbSpawnPosition;
            }
        }

        public void Down()
        {
            MyLogger.Log("DougaButton.Down Called.");
            anim.SetTrigger("Down");
            // Clearing the opposite trigger stops a still pending Up from firing right after Down.
            anim.ResetTrigger("Up");
            isDown = true;
            button.interactable = true;
        }

        public void Up()
        {
            MyLogger.Log("DougaButton.Up Called.");
            anim.SetTrigger("Up");
            anim.ResetTrigger("Down");
            isDown = false;
            button.interactable = false;
        }

        public void Reset()
        {
            MyLogger.Log("DougaButton.Reset Called.");
            anim.ResetTrigger("Down");
            anim.ResetTrigger("Up");
            // Both direction triggers are cleared first so only the Reset transition can fire.
            anim.SetTrigger("Reset");
            isDown = false;
            button.interactable = false;
        }

        /// <summary>
        /// Shows or hides only the Image component; the button's interactable state and isDown are
        /// left as they are.
        /// </summary>
        public void ShowImage()
        {
            buttonImage.enabled = true;
        }

        public void HideImage()
        {
            buttonImage.enabled = false;
        }

        public void ButtonClicked()
        {
            MyLogger.Log("DougaButton.ButtonClicked Called.");
            GameManager.Instance.VideoAdsManager.DougaButtonClickedCallback();
        }
    }
}
