/*
 * Runs the field-select dialog. While a field change is locked, a guard panel is shown with the
 * remaining time, refreshed every second by a coroutine until the lock ends. Each field button
 * plays the button sound, asks SceneSwitcher to change the field, and tells the menu scene to
 * rewrite its current-field text. The coroutine reference is kept so OnDestroy can stop it if the
 * dialog goes away first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
    /// <summary>
    /// Dialog_FIeldSelectを表示しているシーンにアタッチして下さい。
    /// </summary>
    public class Dialog_FieldSelectSceneManager : SingletonMonoBehaviour<Dialog_FieldSelectSceneManager>
    {
        #region Serialize Field

        [UnityEngine.SerializeField]
        private UnityEngine.RectTransform GuardPanel;

        [UnityEngine.SerializeField]
        private TextMeshProUGUI RemainTimeText;

        #endregion

        #region Private Field

        /// <summary>
        /// Non-null only while the countdown coroutine is running; cleared when the lock ends.
        /// </summary>
        private System.Collections.IEnumerator RemainTimeCoroutine;

        #endregion

        #region MonoBehaviour

        public void Start()
        {
            // The panel is shown only while locked, so when there is no lock the field buttons are
            // available straight away.
            GuardPanel.gameObject.SetActive(FieldChangeRemainTime.IsLocked);

            if (FieldChangeRemainTime.IsLocked)
            {
                UpdateRemainTimeText();
                RemainTimeCoroutine = UpdateRemainTime();
                StartCoroutine(RemainTimeCoroutine);
            }
        }

        private System.Collections.IEnumerator UpdateRemainTime()
        {
            // Re-checks IsLocked every second. When it turns false the panel is hidden and the
            // reference cleared, so OnDestroy then has nothing to stop.
            while (FieldChangeRemainTime.IsLocked)
            {
                UpdateRemainTimeText();
                yield return new UnityEngine.WaitForSeconds(1.0f);
            }

            GuardPanel.gameObject.SetActive(false);
            RemainTimeCoroutine = null;
        }

        private void UpdateRemainTimeText()
        {
            RemainTimeText.text = FieldChangeRemainTime.GetRemainTimeText();
        }

        public void OnDestroy()
        {
            // Stops the countdown when the dialog is destroyed while the lock is still active.
            if (RemainTimeCoroutine != null)
            {
                StopCoroutine(RemainTimeCoroutine);
            }
        }

        #endregion

        #region Button Events

        public void OnCloseButtonPressed()
        {
            GameManager.Instance.SceneSwitcher.CloseDialog();
        }

        public void OnHomeButtonPressed()
        {
            ChangeField(Fields.Home);
        }

        public void OnParkButtonPressed()
        {
            ChangeField(Fields.Park);
        }

        public void OnSweetsButtonPressed()
        {
            ChangeField(Fields.Sweets);
        }

        public void OnShrineButtonPressed()
        {
            ChangeField(Fields.Shrine);
        }

        public void OnNeonTownButtonPressed()
        {
            ChangeField(Fields.Neon);
        }

        /// <summary>
        /// The menu's field text is rewritten after SceneSwitcher.ChangeField, so it reflects the
        /// new field.
        /// </summary>
        private void ChangeField(Fields f)
        {
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");
            GameManager.Instance.SceneSwitcher.ChangeField(f);
            SingletonMonoBehaviour<FrontUI_MenuSceneManager>.Instance.WriteCurrentField();
        }
        #endregion
    }
}
