/*
 * Handles the front menu's buttons: header, footer, evolution, planet and event-choice buttons.
 * Each one plays the button sound, then opens or closes a dialog or window through
 * GameManager.Instance.SceneSwitcher, or hands the click to another manager. Footer handlers go
 * through SwitchDialog or SwitchWindow. Their boolean result picks between a screen-specific
 * message and the current-field message, and SetFooterButtonsColor then repaints the footer from
 * the dialogs and window now open. All handlers share the processing flag, set on entry and
 * cleared on exit. The message panel's visibility decides whether any text is written and which
 * height FooterAreaHeight reports.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
    public class FrontUI_MenuSceneManager : SingletonMonoBehaviour<FrontUI_MenuSceneManager>
    {
#pragma warning disable 0108

        /// <summary>
        /// Shown or hidden with the text area; its active state is what TextAreaVisible reads.
        /// </summary>
        [SerializeField]
        private RectTransform MessagePanel;
        /// <summary>
        /// Repositioned by SetTextAreaVisible: anchored y 290 when the text area shows, 120 when it
        /// is hidden.
        /// </summary>
        [SerializeField]
        private RectTransform Line;
        /// <summary>
        /// Receives the highlight chosen in SetFooterButtonsColor.
        /// </summary>
        [SerializeField]
        private BottomButtonsController btnController;


        /// <summary>
        /// Guard shared by every button handler: set true on entry and false on exit, so a handler
        /// reached while another is still running returns at once, with no sound and no action.
        /// </summary>
        bool processing = false;

        /// <summary>
        /// Reads the panel's activeSelf rather than a cached flag, so it reflects changes made to
        /// the panel elsewhere; setting it also moves Line.
        /// </summary>
        public bool TextAreaVisible {
            get { return MessagePanel.gameObject.activeSelf; }
            set { SetTextAreaVisible(value); }
        }

        public int HeaderAreaHeight { get { return Constants.STAGEPANEL_TOP_OFFSET_Y; } }
        /// <summary>
        /// Example: with the text area visible the height is 128 + TEXT_AREA_HEIGHT; when it is
        /// hidden the two TEXT_AREA_HEIGHT terms cancel and the height is 128.
        /// </summary>
        public int FooterAreaHeight {
            get { return 128 + Constants.TEXT_AREA_HEIGHT - (TextAreaVisible ? 0 : Constants.TEXT_AREA_HEIGHT); }
        }

        private void SetTextAreaVisible(bool visible)
        {
            if (visible)
            {
                MessagePanel.gameObject.SetActive(true);
                Line.anchoredPosition = new Vector2(0, 290);
            }
            else
            {
                MessagePanel.gameObject.SetActive(false);
                Line.anchoredPosition = new Vector2(0, 120);
            }
        }

        #region Header ButtonEvents

        public void OnHeaderButtonHelpPressed()
        {
            if (processing)
                return;
            processing = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");
            // Toggles Help: pressing while Help is open closes it. The result is not used, because
            // Help writes no message.
            SwitchDialog(Dialogs.Help);
            processing = false;
        }

        public void OnHeaderButtonScreenShotPressed()
        {
            if (processing)
                return;
            processing = true;

            SingletonMonoBehaviour<SeManager>.Instance.Play("button");

            Windows? currentWindow = GameManager.Instance.SceneSwitcher.GetCurrentWindow();

            // An active event is checked first, so a screenshot taken during an event on the
            // planet window is shared as an event capture.
            if (GameManager.Instance.EventProcessor.IsEventProcessing())
            {
                // 特殊イベント時の処理
                GameManager.Instance.SocialConnectorAdapter.CaptureAndShareEvent();
            }
            else if (currentWindow.HasValue && currentWindow == Windows.Wakusei)
            {
                // 惑星シーンのスクショ時の処理
                GameManager.Instance.SocialConnectorAdapter.CaptureAndShareGameClear();
            }
            else
            {
                GameManager.Instance.SocialConnectorAdapter.CaptureAndShareNormal();
            }

            processing = false;
        }

        public void OnHeaderButtonDebugPressed()
        {
            if (processing)
                return;
            processing = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");
            // Switches to the Debug window unconditionally, without toggling or touching dialogs.
            GameManager.Instance.SceneSwitcher.ChangeWindow(Windows.Debug);
            processing = false;
        }
        #endregion

        #region Evolution ButtonEvents
        public void OnEvolutionButtonPressed()
        {
            if (processing)
                return;
            processing = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");
            // Switches to the Evolution window unconditionally.
            GameManager.Instance.SceneSwitcher.ChangeWindow(Windows.Evolution);
            processing = false;
        }
        #endregion ButtonEvents

        #region BottomButton ButtonEvents

        public void OnFooterButtonFieldPressed()
        {
            if (processing)
                return;
            processing = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");

            // true means FieldSelect is now shown, either opened or replacing another dialog.
            // false means it was already open and has just been closed, so the message falls back
            // to the current field.
            bool success = SwitchDialog(Dialogs.FieldSelect);
            if (success)
            {
                WriteText(LanguageDetecter.IsJapanese ? "いどうさきを せんたくします。" : "Pick a place to go.");
            }
            else
            {
                WriteCurrentField();
            }

            // Runs after the switch so the highlight matches the dialog state just produced.
            SetFooterButtonsColor();
            processing = false;
        }

        public void OnFooterButtonStatusPressed()
        {
            if (processing)
                return;
            processing = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");

            bool success = SwitchDialog(Dialogs.Status);

            if (success)
            {
                WriteText(LanguageDetecter.IsJapanese ? "むすこの ステータスです。" : "This is the boy's status.");
            }
            else
            {
                WriteCurrentField();
            }

            SetFooterButtonsColor();
            processing = false;
        }

        public void OnFooterButtonDictionaryPressed()
        {
            if (processing)
                return;
            processing = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");
            // Opens Zukan from any other window, and closes an open dialog while on Zukan.
            // Otherwise it returns to Field, which is the only false case.
            bool success = SwitchWindow(Windows.Zukan, Windows.Field);

            // Opening Zukan or closing a dialog over it writes no message.
            if (success)
            {
            }
            else
            {
                WriteCurrentField();
            }

            SetFooterButtonsColor();
            processing = false;
        }

        public void OnFooterButtonOptionPressed()
        {
            if (processing)
                return;
            processing = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");

            bool success = SwitchDialog(Dialogs.Setting);
            if (success)
            {
                WriteText(LanguageDetecter.IsJapanese ? "せっていがめん です。" : "This is the settings screen.");
            }
            else
            {
                WriteCurrentField();
            }

            SetFooterButtonsColor();
            processing = false;
        }

        #endregion

        /// <summary>
        /// Builds the message from the last selected field in save data. Text is written only when
        /// the text area is visible, but the footer colour is refreshed either way.
        /// </summary>
        public void WriteCurrentField()
        {
            Fields fields = GameManager.Instance.SaveData.LastSelectedField();
            string fieldName = CharacterUtil.GetFieldName(fields);

            if (TextAreaVisible)
            {
                GameManager.Instance.MessageWindowManager.Write(
                    string.Format(LanguageDetecter.IsJapanese ? "むすこは {0} に います。" : "The boy is at {0}.", fieldName)
                    );
            }

            SetFooterButtonsColor();
        }

        //メッセージ欄にテキストを書く
        public void WriteText(string txt)
        {
            // Drops the text when the panel is hidden, so callers need not check visibility
            // themselves.
            if (TextAreaVisible)
            {
                GameManager.Instance.MessageWindowManager.Write(txt);
            }
        }

        #region EventProcess

        public void OnEventSelectionButtonAPressed()
        {
            if (processing)
                return;
            processing = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");
            // Only plays the sound and forwards choice A; the event processor decides what the
            // choice does.
            GameManager.Instance.EventProcessor.OnSelectionAClicked();
            processing = false;
        }

        public void OnEventSelectionButtonBPressed()
        {
            if (processing)
                return;
            processing = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");
            GameManager.Instance.EventProcessor.OnSelectionBClicked();
            processing = false;
        }
        #endregion

        #region Evolution Scene

        public void OnFooterButtonEvolutionOKPressed()
        {
            if (processing)
                return;
            processing = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");

            //進化前キャラクター情報
            //進化で必要なオーブ数
            CharacterScriptableObject beforeCharacter = GameManager.Instance.CharacterScriptableObjectManager.GetCurrentCharacter();
            // The orb cost is looked up from the pre-evolution character's Id; these reads happen
            // before CharacterId is saved below.
            int needOrbForEvolution = CharacterUtil.GetOrbNumberForEvolution(beforeCharacter.Id);

            //進化後のキャラクター情報
            CharacterStatus beforeCharacterStatus = GameManager.Instance.SaveData.CharacterStatus();
            // The result depends on the current character and its saved status; the same status
            // object later supplies the analytics values.
            CharacterScriptableObject afterCharacterSO = CharacterUtil.GetEvolutionAfterCharacter(beforeCharacter, beforeCharacterStatus);

            //進化後キャラクターId,オーブ消費をセーブ	
            GameManager.Instance.SaveData.CharacterId(afterCharacterSO.Id);
            // Spends the cost by adding its negative: a cost of N lowers the counter by N.
            GameManager.Instance.OrbCounter.Add(-needOrbForEvolution);

            //analyticsに進化結果を送信

            string eventName = "Evolved_" + afterCharacterSO.Stage;

            // The event name is Evolved_ plus the new stage. The ids are sent as lowercased
            // strings, and the five status values are the ones from before evolution.
            Dictionary<string, object> evolutionProperties = new Dictionary<string, object>();
            evolutionProperties.Add("before", beforeCharacter.Id.ToString().ToLower());
            evolutionProperties.Add("after", afterCharacterSO.Id.ToString().ToLower());
            evolutionProperties.Add("kappatsu", beforeCharacterStatus.GetValue(CharacterStatusType.Kappatsu));
            evolutionProperties.Add("osyaberi", beforeCharacterStatus.GetValue(CharacterStatusType.Osyaberi));
            evolutionProperties.Add("positive", beforeCharacterStatus.GetValue(CharacterStatusType.Positive));
            evolutionProperties.Add("sunao", beforeCharacterStatus.GetValue(CharacterStatusType.Sunao));
            evolutionProperties.Add("unique", beforeCharacterStatus.GetValue(CharacterStatusType.Unique));

            UnityEngine.Analytics.Analytics.CustomEvent(eventName, evolutionProperties);

            // Reaching c40_Seinen counts a clear and hands control to the planet scene instead of
            // the Field window.
            if (afterCharacterSO.Stage == CharacterGrowthStage.c40_Seinen)
            {
                GameManager.Instance.SaveData.ClearCount++;
                Background_EvolutionSceneManager.Instance.GoToWakusei();
            }
            else
            {
                GameManager.Instance.SceneSwitcher.ChangeWindow(Windows.Field);

                //進化ステージ30直後にレビューリクエストを飛ばす
                if (GameManager.Instance.SaveData.ReviewStatus() == ReviewStatus.None && afterCharacterSO.Stage == CharacterGrowthStage.c30_Shonen)
                {
                    // Shown only right after evolving into c30_Shonen, and only while the saved
                    // review status is None. It opens over the Field window just switched to.
                    GameManager.Instance.SceneSwitcher.ShowDialog(Dialogs.Review);
                }

                // The help button is made visible on the Field path only.
                GameManager.Instance.FrontUIManager.SetHelpButtonVisible(true);
            }

            processing = false;
        }

        public void OnFooterButtonEvolutionSharePressed()
        {
            if (processing)
                return;
            processing = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");

            //進化後のキャラクター情報
            CharacterScriptableObject beforeCharacter_SO = GameManager.Instance.CharacterScriptableObjectManager.GetCurrentCharacter();
            CharacterStatus beforeCharacterStatus = GameManager.Instance.SaveData.CharacterStatus();
            // Computes the result the same way as the OK handler but saves nothing and spends no
            // orbs; the result only goes to the share capture.
            CharacterScriptableObject afterCharacterSO = CharacterUtil.GetEvolutionAfterCharacter(beforeCharacter_SO, beforeCharacterStatus);

            GameManager.Instance.SocialConnectorAdapter.CaptureAndShareEvolved(afterCharacterSO);

            processing = false;
        }
        #endregion

        #region Wakusei Scene
        public void OnFooterButtonWakuseiNextPressed()
        {
            if (processing)
                return;
            processing = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");

            // Only forwards the press to the evolution scene manager.
            Background_EvolutionSceneManager.Instance.OnPreWakuseiNextButtonPressed();

            processing = false;
        }
        public void OnFooterButtonWakuseiStatusPressed()
        {
            if (processing)
                return;
            processing = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");

            // The return value is ignored: toggling Status here writes no message and leaves the
            // footer colours unchanged.
            SwitchDialog(Dialogs.Status);

            processing = false;
        }
        public void OnFooterButtonWakuseiEndPressed()
        {
            if (processing)
                return;
            processing = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play("button");

            SwitchDialog(Dialogs.EndConfirm);

            processing = false;
        }
        #endregion


        /// <summary>
        /// Toggle with replacement. If the requested dialog is already open, CloseDialog is called
        /// and false is returned. If other dialogs are open, CloseDialog is called once before the
        /// new one is shown; with none open, the dialog is just shown. Example: Status open, Field
        /// pressed, gives close, show FieldSelect, true; pressing Field again gives close and
        /// false.
        /// </summary>
        private bool SwitchDialog(Dialogs dialog)
        {
            var currentDialogs = GameManager.Instance.SceneSwitcher.GetCurrentDialogs();

            if (currentDialogs.Any(d => d == dialog))
            {
                GameManager.Instance.SceneSwitcher.CloseDialog();
                return false;
            }
            else if (currentDialogs.Any())
            {
                GameManager.Instance.SceneSwitcher.CloseDialog();
                GameManager.Instance.SceneSwitcher.ShowDialog(dialog);
                return true;
            }
            else
            {
                GameManager.Instance.SceneSwitcher.ShowDialog(dialog);
                return true;
            }
        }

        /// <summary>
        /// Returns true when the target window was opened or a dialog over it was closed. It
        /// returns false only when already on the target with no dialogs, in which case the
        /// fallback window is shown.
        /// </summary>
        private bool SwitchWindow(Windows target, Windows fallback)
        {
            var currentWindow = GameManager.Instance.SceneSwitcher.GetCurrentWindow();

            //ウインドウ切り替え -> 開く
            if (currentWindow == null || currentWindow != target)
            {
                GameManager.Instance.SceneSwitcher.ChangeWindow(target);
                return true;
            }
            //ウインドウを閉じる場合
            else if (GameManager.Instance.SceneSwitcher.GetCurrentDialogs().Any())
            {
                GameManager.Instance.SceneSwitcher.CloseDialog();
                return true;
            }
            else
            {
                GameManager.Instance.SceneSwitcher.ChangeWindow(fallback);
                return false;
            }
        }


        /// <summary>
        /// Dialogs take priority, and with any dialog open the window is ignored. For each of
        /// FieldSelect, Status and Setting that is open, a call is made in that order. If only
        /// other dialogs such as Help are open, no call is made and the previous highlight stays.
        /// </summary>
        public void SetFooterButtonsColor()
        {
            List<Dialogs> currentDialogs = GameManager.Instance.SceneSwitcher.GetCurrentDialogs().ToList();

            if (currentDialogs.Any())
            {
                if (currentDialogs.Contains(Dialogs.FieldSelect))
                    btnController.SetCurrentButtonColor(FrontUIFooterButtonColorController.Button.Field);
                if (currentDialogs.Contains(Dialogs.Status))
                    btnController.SetCurrentButtonColor(FrontUIFooterButtonColorController.Button.Status);
                if (currentDialogs.Contains(Dialogs.Setting))
                    btnController.SetCurrentButtonColor(FrontUIFooterButtonColorController.Button.Option);
            }
            else
            {
                // With no dialogs, only Zukan maps to a highlighted button; any other window, or
                // none, gets None.
                var currentWindow = GameManager.Instance.SceneSwitcher.GetCurrentWindow();
                if (currentWindow != null && currentWindow == Windows.Zukan)
                {
                    btnController.SetCurrentButtonColor(FrontUIFooterButtonColorController.Button.Dictionary);
                }
                else
                {
                    btnController.SetCurrentButtonColor(FrontUIFooterButtonColorController.Button.None);
                }
            }


        }
    }
}
