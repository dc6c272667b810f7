/*
 * Controls the field-change button and its countdown. Check puts the button in one of three
 * states: disabled for the Tamago character, enabled once the field-change lock has passed, or
 * locked with a countdown. In the locked state a coroutine refreshes the countdown about once a
 * second and re-enables the button when the lock ends. RemainTimeCoroutine doubles as a guard so
 * only one countdown runs. It is cleared when the countdown finishes and when the object is
 * disabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
    public class FrontUIRemainTimeController : MonoBehaviour
    {
        [SerializeField]
        private Button FieldChangeButton;

        [SerializeField]
        private Image RemainTimeRect;

        [SerializeField]
        private TMPro.TextMeshProUGUI RemainTimeText;

        private IEnumerator RemainTimeCoroutine;

        [SerializeField]
        private Sprite FieldImage;

        [SerializeField]
        private Sprite EmptyFieldImage;

        public void Check()
        {
            // A running countdown already covers the locked state, so Check does nothing more.
            if (RemainTimeCoroutine != null)
            {
                MyLogger.Log("already coroutine exists");
                return;
            }
            MyLogger.Log("Check Called!!!!!!!!!");
            if (RemainTimeCoroutine != null)
            {
                MyLogger.Log("return1");
                return;
            }

            // 卵はフィールドボタンを有効にしない
            if (SingletonMonoBehaviour<GameManager>.Instance.SaveData.CharacterId() == CharacterId.c11_Tamago)
            {
                ColorChange(0);
                return;
            }

            if (!FieldChangeRemainTime.IsLocked)
            {
                ColorChange(1);

                // The first time the button becomes available, the outing tutorial dialog is shown
                // once and its flag is saved.
                if (!SingletonMonoBehaviour<GameManager>.Instance.SaveData.TutorialOdekakeDone())
                {
                    SingletonMonoBehaviour<GameManager>.Instance.SaveData.TutorialOdekakeDone(true);
                    SingletonMonoBehaviour<GameManager>.Instance.SceneSwitcher.ShowDialog(Dialogs.TutorialOdekake);
                }
            }
            else
            {
                ColorChange(2);
                // The enumerator is kept so later Check calls can tell that a countdown is active.
                this.RemainTimeCoroutine = UpdateRemainTime();
                StartCoroutine(RemainTimeCoroutine);
            }
        }

        private void ColorChange(int state)
        {
            switch (state)
            {
                case 0: // 操作不可
                    this.FieldChangeButton.interactable = false;
                    this.FieldChangeButton.image.sprite = this.EmptyFieldImage;
                    this.RemainTimeRect.color = Constants.ButtonDisabledColor;
                    this.RemainTimeText.color = Constants.ButtonDisabledColor;
                    this.RemainTimeText.text = string.Empty;
                    break;
                case 1: // 操作可能状態
                    this.FieldChangeButton.interactable = true;
                    this.FieldChangeButton.image.sprite = this.FieldImage;
                    this.RemainTimeRect.color = Constants.ButtonDisabledColor;
                    this.RemainTimeText.color = Constants.ButtonDisabledColor;
                    // When unlocked, the text shows the clamped "00:00" in the disabled color.
                    UpdateRemainTimeText();
                    break;
                case 2: // 操作不能
                    this.FieldChangeButton.interactable = false;
                    this.FieldChangeButton.image.sprite = this.FieldImage;
                    this.RemainTimeRect.color = Constants.ButtonNormalColor;
                    this.RemainTimeText.color = Constants.ColorWhite;
                    UpdateRemainTimeText();
                    break;
            }
        }

        /// <summary>
        /// 残り時間表示を更新し、時間になったら解禁する。
        /// </summary>
        private IEnumerator UpdateRemainTime()
        {
            UpdateRemainTimeText();
            // The lock is re-read on each pass, so a changed interval setting or a new last-change
            // time is picked up within a second.
            while (FieldChangeRemainTime.IsLocked)
            {
                UpdateRemainTimeText();
                yield return new WaitForSeconds(1f);
            }

            // The sprite is not changed here because the locked state already uses FieldImage.
            // Clearing the reference lets a later Check start a new countdown.
            this.FieldChangeButton.interactable = true;
            this.RemainTimeRect.color = Constants.ButtonDisabledColor;
            this.RemainTimeText.color = Constants.ButtonDisabledColor;
            this.RemainTimeCoroutine = null;
        }

        /// <summary>
        /// 時刻を表示する文字列を更新する
        /// </summary>
        private void UpdateRemainTimeText()
        {
            this.RemainTimeText.text = FieldChangeRemainTime.GetRemainTimeText();
        }

        private void Start()
        {
            // Start runs the first Check, so the button state is set as soon as the object starts.
            Check();
        }

        private void OnDisable()
        {
            // 非アクティブになるとコルーチンは止まるので、参照も外して次のCheckで再開できるようにする
            this.RemainTimeCoroutine = null;
        }
    }
}
