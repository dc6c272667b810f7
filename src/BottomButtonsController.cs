/*
 * Drives the footer of the front UI: it swaps which of five button panels sits in place, fills the
 * two event choice buttons and the evolution, header and help widgets, and runs the full-screen
 * world conversation. Start registers the component with GameManager's FrontUIManager. A
 * conversation runs through four steps: StartWorldSerihu, then a fade-in coroutine that hands the
 * lines to worldSerihuMessageWindow, then that window's completion event, then a fade-out
 * coroutine. WorldSerihuProcessing covers that whole chain and refuses a second conversation until
 * the fade-out ends.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
    public class BottomButtonsController : MonoBehaviour
    {
        [SerializeField]
        private RectTransform MenuButtonsPanel;

        [SerializeField]
        private RectTransform EventButtonsPanel;

        [SerializeField]
        private RectTransform EvolutionButtonPanel;

        [SerializeField]
        private RectTransform WakuseiPreButtonPanel;

        [SerializeField]
        private RectTransform WakuseiButtonPanel;

        [SerializeField]
        private TextMeshProUGUI EventTextA;

        [SerializeField]
        private TextMeshProUGUI EventTextB;

        [SerializeField]
        private TextMeshProUGUI EventParamA;

        [SerializeField]
        private TextMeshProUGUI EventParamB;

        [SerializeField]
        private Button EvolutionButton;

        [SerializeField]
        private TextMeshProUGUI WakuseiNextButtonText;

        [SerializeField]
        private TextMeshProUGUI OrbNumberForEvolutionText;

        [SerializeField]
        private TextMeshProUGUI HeaderOrbText;

        [SerializeField]
        private TextMeshProUGUI HeaderNameText;

        [SerializeField]
        private Button HelpButton;

        [SerializeField]
        private FrontUIRemainTimeController FieldChangeRemainTimeController;

        [SerializeField]
        private Image worldSerihuFadeImage;
        
        [SerializeField]
        private MessageWindow worldSerihuMessageWindow;

        [SerializeField]
        private FrontUIFooterButtonColorController ColorController;

        /// <summary>
        /// True from the moment StartWorldSerihu accepts a conversation until
        /// EndWorldSerihuCoroutine has faded back out and restarted the music; only this class sets
        /// it.
        /// </summary>
        public bool WorldSerihuProcessing { get; private set; }

        void Start()
        {
            GameManager.Instance.FrontUIManager.SetBottomButtonsController(this);

            ChangeButtonPanel(PanelType.Menu);

            // ワールド井戸端新規会話
            worldSerihuFadeImage.enabled = false;
            // This subscription ties the end of every conversation written to this window to the
            // fade-out; the window then stays inactive until StartWorldSerihuCoroutine shows it.
            worldSerihuMessageWindow.GetOnCompletedUnityEvent().AddListener(OnWorldSerihuOnCompleted);
            worldSerihuMessageWindow.gameObject.SetActive(false);
        }

        public enum PanelType
        {
            None,
            Menu,
            Event,
            Evolution,
            WakuseiPre,
            Wakusei,
        }

        /// <summary>
        /// ボタンの見た目を切り替える
        /// </summary>
        public void ChangeButtonPanel(PanelType p)
        {
            // すべての表示を非表示に
            MenuButtonsPanel.anchoredPosition = new Vector2(640, 0);
            // Panels are moved to x 640 rather than deactivated, so only the panel brought back to
            // (0, 0) below sits in place; None, or any value without a case, leaves all five moved
            // out.
            EventButtonsPanel.anchoredPosition = new Vector2(640, 0);
            EvolutionButtonPanel.anchoredPosition = new Vector2(640, 0);
            WakuseiPreButtonPanel.anchoredPosition = new Vector2(640, 0);
            WakuseiButtonPanel.anchoredPosition = new Vector2(640, 0);

            // 指定の種類のみ、表示オン
            switch (p)
            {
                case PanelType.Menu:
                    MenuButtonsPanel.anchoredPosition = new Vector2(0, 0);
                    break;
                case PanelType.Event:
                    EventButtonsPanel.anchoredPosition = new Vector2(0, 0);
                    break;
                case PanelType.Evolution:
                    EvolutionButtonPanel.anchoredPosition = new Vector2(0, 0);
                    break;
                case PanelType.WakuseiPre:
                    WakuseiPreButtonPanel.anchoredPosition = new Vector2(0, 0);
                    break;
                case PanelType.Wakusei:
                    WakuseiButtonPanel.anchoredPosition = new Vector2(0, 0);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 出来事ボタンの表示を設定する
        /// </summary>
        public void SetEventSelections(EventScriptableObject ev)
        {
            // 選択肢の表示文を設定
            EventTextA.text = LanguageDetecter.IsJapanese ? ev.SelectionA : ev.SelectionA_EN;
            EventTextB.text = LanguageDetecter.IsJapanese ? ev.SelectionB : ev.SelectionB_EN;

            // 状態の取得
            var result = GameManager.Instance.SaveData.DoneEvent(ev.EventID);

            // Select A
            if(result.DoneSelectionA)
            {
                // 済み
                EventParamA.enabled = true;
                // A choice already taken turns cyan, shows its stored status text and lifts the
                // label to y 18, with MyButton's disabled position at y 10; a choice not yet taken
                // is yellow, hides the status text and uses 8 and 0, so both keep a 10-unit drop
                // between normal and disabled.
                EventParamA.text = ev.GetStatusA().GetParamText();
                // GetComponentInParent searches the label's own object and then its ancestors, so
                // the colour and MyButton positions go to the nearest matching components at or
                // above the text.
                EventTextA.GetComponentInParent<Image>().color = Constants.ColorPanelCyan;
                EventTextA.GetComponentInParent<MyButton>().NormalPos = new Vector2(0, 18);
                EventTextA.GetComponentInParent<MyButton>().DisablePos = new Vector2(0, 10);
                EventTextA.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 18);
            }
            else
            {
                // 未済
                EventParamA.enabled = false;
                EventTextA.GetComponentInParent<Image>().color = Constants.ColorPanelYellow;
                EventTextA.GetComponentInParent<MyButton>().NormalPos = new Vector2(0, 8);
                EventTextA.GetComponentInParent<MyButton>().DisablePos = new Vector2(0, 0);
                EventTextA.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 8);
            }

            // Select B
            if (result.DoneSelectionB)
            {
                // 済み
                EventParamB.enabled = true;
                // Choice B follows the same rules as A, using its own done flag and the status
                // from GetStatusB.
                EventParamB.text = ev.GetStatusB().GetParamText();
                EventTextB.GetComponentInParent<Image>().color = Constants.ColorPanelCyan;
                EventTextB.GetComponentInParent<MyButton>().NormalPos = new Vector2(0, 18);
                EventTextB.GetComponentInParent<MyButton>().DisablePos = new Vector2(0, 10);
                EventTextB.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 18);
            }
            else
            {
                // 未済
                EventParamB.enabled = false;
                EventTextB.GetComponentInParent<Image>().color = Constants.ColorPanelYellow;
                EventTextB.GetComponentInParent<MyButton>().NormalPos = new Vector2(0, 8);
                EventTextB.GetComponentInParent<MyButton>().DisablePos = new Vector2(0, 0);
                EventTextB.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 8);
            }
        }

        /// <summary>
        /// 進化ボタンの表示を設定する
        /// </summary>
        public void SetEvoButtonState(bool active, bool interactable, int orbNumberForEvolution)
        {
            // The button object exists only when both flags are true; either one false removes it
            // entirely.
            EvolutionButton.gameObject.SetActive(active && interactable);
            // Counts above 100000 show as "---": 100000 prints "100000", 100001 prints "---".
            OrbNumberForEvolutionText.text = orbNumberForEvolution > 100000 ? "---" : orbNumberForEvolution.ToString();
        }

        /// <summary>
        /// 「次へ」ボタンの表示を設定する
        /// </summary>
        public void SetWakuseiPreButtonText(string text)
        {
            WakuseiNextButtonText.text = text;
        }

        /// <summary>
        /// オーブの数の表示を更新する
        /// </summary>
        public void UpdateOrbCount(int orbCount)
        {
            HeaderOrbText.text = orbCount.ToString();
        }

        /// <summary>
        /// キャラクターの名称を設定する
        /// </summary>
        public void SetCharacterName(string name)
        {
            HeaderNameText.text = name;
        }

        /// <summary>
        /// ヘルプボタンの表示を設定する
        /// </summary>
        public void SetHelpButtonVisible(bool value)
        {
            HelpButton.gameObject.SetActive(value);
        }

        /// <summary>
        /// テキストエリアの表示を管理しているFrontUI_MenuSceneManagerクラスにテキストエリアの表示状態を設定
        /// </summary>
        public bool TextAreaVisible
        {
            get
            {
                // No state is held here; reads and writes pass straight through to the
                // FrontUI_MenuSceneManager singleton, so changes made there are seen here too.
                return SingletonMonoBehaviour<FrontUI_MenuSceneManager>.Instance.TextAreaVisible;
            }
            set
            {
                SingletonMonoBehaviour<FrontUI_MenuSceneManager>.Instance.TextAreaVisible = value;
            }
        }

        /// <summary>
        /// 宇宙への次の移動残り時間を表示を更新する
        /// </summary>
        public void CheckFieldChangeRemainTime()
        {
            FieldChangeRemainTimeController.Check();
        }

        /// <summary>
        /// ワールド井戸端の新規会話を始める
        /// </summary>
        public void StartWorldSerihu(IEnumerable<string> serihuList)
        {
            // A call while a conversation is still running returns at once and its lines are
            // dropped, not queued.
            if (WorldSerihuProcessing) { return; }

            // The flag is set before the coroutine starts, so a second call in the same frame is
            // already refused.
            WorldSerihuProcessing = true;

            StartCoroutine(StartWorldSerihuCoroutine(serihuList));
        }

        /// <summary>
        /// Fades a black overlay from alpha 0 to 0.8 over one second, holds for one more second,
        /// then opens the message window with the lines; music stopped here restarts only in
        /// EndWorldSerihuCoroutine.
        /// </summary>
        private IEnumerator StartWorldSerihuCoroutine(IEnumerable<string> serihuList)
        {
            Debug.Log("Start WorldSerihu");

            // BGM OFF
            SingletonMonoBehaviour<BgmManager>.Instance.Stop();

            Color c = Color.black;
            var interval = 1;

            worldSerihuFadeImage.color = new Color(c.r, c.g, c.b, 0);
            worldSerihuFadeImage.enabled = true;
            float time = 0;

            while (time <= interval)
            {
                // time / interval is float division because time is a float; at 0.5 s the alpha is
                // Lerp(0, 0.8, 0.5) = 0.4.
                float a = Mathf.Lerp(0, 0.8f, time / interval);
                worldSerihuFadeImage.color = new Color(c.r, c.g, c.b, a);
                time += Time.deltaTime;
                yield return 0;
            }

            yield return new WaitForSeconds(1f);

            worldSerihuMessageWindow.gameObject.SetActive(true);
            GameManager.Instance.MessageWindowManager.Clear();
            // ToList makes a new list, so appending the trailing empty entry leaves the caller's
            // sequence untouched; the window receives one entry more than was passed.
            var serihuListWithEmptyString = serihuList.ToList();
            serihuListWithEmptyString.Add(string.Empty);
            worldSerihuMessageWindow.WriteStart(serihuListWithEmptyString);

            yield break;
        }

        /// <summary>
        /// Runs when worldSerihuMessageWindow raises its completion event; the window is cleared
        /// and hidden before the overlay fades out.
        /// </summary>
        private void OnWorldSerihuOnCompleted()
        {
            worldSerihuMessageWindow.Clear();
            worldSerihuMessageWindow.gameObject.SetActive(false);

            StartCoroutine(EndWorldSerihuCoroutine());
        }

        /// <summary>
        /// Mirrors the fade-in, taking alpha from 0.8 back to 0 over one second, then resets the
        /// overlay, resumes the field's music and ends the conversation.
        /// </summary>
        private IEnumerator EndWorldSerihuCoroutine()
        {
            Debug.Log("End WorldSerihu");

            Color c = Color.black;
            var interval = 1;
            float time = 0;

            while (time <= interval)
            {
                var a = Mathf.Lerp(0.8f, 0, time / interval);
                worldSerihuFadeImage.color = new Color(c.r, c.g, c.b, a);
                time += Time.deltaTime;
                yield return 0;
            }

            // After the loop the image is disabled and its alpha forced to 0, so the next fade-in
            // starts from a clear overlay.
            worldSerihuFadeImage.enabled = false;
            worldSerihuFadeImage.color = new Color(c.r, c.g, c.b, 0);

            var field = GameManager.Instance.SaveData.LastSelectedField();
            // The track is chosen by the ToString name of the saved field.
            SingletonMonoBehaviour<BgmManager>.Instance.Play(field.ToString(), true);

            // Clearing the flag only here means StartWorldSerihu accepts a new conversation only
            // after the overlay is gone; WorldSerihuLastNumber is then advanced so the next
            // conversation moves on.
            WorldSerihuProcessing = false;

            // 井戸端会話を進める
            GameManager.Instance.SaveData.WorldSerihuLastNumber++;
        }

        /// <summary>
        /// Delegates to the footer colour controller to mark the given button blue.
        /// </summary>
        public void SetCurrentButtonColor(FrontUIFooterButtonColorController.Button target)
        {
            ColorController.SetBlueColor(target);
        }
    }
}
