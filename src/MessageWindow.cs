/*
 * Typewriter message window. WriteStart stops any running write and starts the Write coroutine,
 * which prints each string one character every Speed seconds and then waits for a tap before the
 * next page. Taps come from Update (a mouse click) or FlashText, which set touched; Write consumes
 * touched either to jump to the end of the page or to leave the page-feed wait. OnPageFeeded fires
 * before every page after the first, and OnCompleted fires after the last page plus
 * OnCompletedDelay. Start registers this window with the GameManager's MessageWindowManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace naichilab
{
    /// <summary>
    /// メッセージウインドウ本体
    /// </summary>
    public class MessageWindow : MonoBehaviour, IMessageWindow
    {
        /// <summary>
        /// Handle to the running Write coroutine, kept so Clear can stop it; null when none is
        /// running.
        /// </summary>
        IEnumerator coroutine;

        [SerializeField]
        TextMeshProUGUI TMProText = null;
        [SerializeField]
        public float Speed = 0.08f;
        [SerializeField]
        public float OnCompletedDelay = 1.0f;

        bool pageFeedWaiting = false;
        bool textWriting = false;
        /// <summary>
        /// Time the current page started printing; Update ignores clicks within 0.05 seconds of it.
        /// </summary>
        float textWritingStartTime = 0.0f;
        /// <summary>
        /// Time of the latest skip to the end of a page, exposed through LastWriteSkippedTime.
        /// </summary>
        float lastWriteSkippedTime;
        [SerializeField]
        public bool EnableTouchSkip = true;

        [SerializeField]
        GameObject PageFeedWaitingIndicater = null;

        [SerializeField]
        UnityEvent OnPageFeeded = null;
        [SerializeField]
        UnityEvent OnCompleted = null;

        /// <summary>
        /// Pending tap shared between Update or FlashText and the Write coroutine.
        /// </summary>
        bool touched;

        void Awake()
        {
            // Hides the page-feed indicator before the first frame.
            SetPageFeedWaitingState(false);
        }

        private void Start()
        {
            SingletonMonoBehaviour<GameManager>.Instance.MessageWindowManager.SetMessageWindow(this);
        }

        void Update()
        {
            if(Input.GetMouseButtonDown(0))
            {
                if(pageFeedWaiting)
                {
                    touched = true;
                }
                if(textWriting)
                {
                    // A click in the first 0.05 seconds of a page is not taken as a skip, so a
                    // click landing just as a page starts does not skip it.
                    if (textWritingStartTime + 0.05f < Time.time)
                    {
                        touched = true;
                    }
                }
            }
            if(touched)
            {
                // A tap while the window is neither printing nor waiting is dropped, so it cannot
                // carry over into a later message.
                if (!(pageFeedWaiting || textWriting))
                {
                    touched = false;
                }
            }
        }

        /// <summary>
        /// Wraps one string in a list and uses the list path.
        /// </summary>
        public void WriteStart(string text)
        {
            var list = new List<string>();
            list.Add(text);
            WriteStart(list);
        }
        public void WriteStart(IEnumerable<string> textList)
        {
            // Clear runs first, so a new message replaces a running one instead of running beside
            // it.
            Clear();
            coroutine = Write(textList);
            StartCoroutine(coroutine);    // コルーチンを開始する
        }

        public void Clear()
        {
            touched = false;
            Debug.Log("Clear");
            if(coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
            TMProText.text = string.Empty;
        }

        IEnumerator Write(IEnumerable<string> textList)
        {
            MyLogger.Log("MessageWindow.Write " + textList.Count() + " strings.");
            bool isFirstPage = true;
            touched = false;        // 表示前の余計な入力は消す
            // Null or empty strings become a single space, so each still takes one page and prints
            // one character.
            var replacedTextList = textList.Select(t => string.IsNullOrEmpty(t) ? " " : t);     // nullなら" "に置換する

            foreach ( var text in replacedTextList)
            {
                MyLogger.Log("MessageWindow.Write " + text);
                // Holds here, one frame at a time, until a tap ends the page-feed wait that the
                // previous page set.
                while (pageFeedWaiting)
                {
                    if(touched)
                    {
                        MyLogger.Log("MessageWindow Go Next Page.");
                        SetPageFeedWaitingState(false);
                        touched = false;
                        SingletonMonoBehaviour<SeManager>.Instance.Play(NameSE.button);
                    }
                    yield return new WaitForEndOfFrame();  // 改ページ待ち状態中はここで待つ
                }

                if (!isFirstPage)
                {
                    MyLogger.Log("MessageWindow OnPageFeeded.");
                    OnPageFeeded.Invoke();
                }

                MyLogger.Log("MessageWindow textWriting true");
                textWriting = true;     // テキスト順次描画開始
                textWritingStartTime = Time.time;
                float remain = 0;
                // i only advances inside the print step, so the loop runs once per frame until the
                // next character is due.
                for (int i = 0; i < text.Length;)
                {
                    if(touched && EnableTouchSkip)
                    {
                        MyLogger.Log("MessageWindow Skip!!!.");
                        // Setting i to Length - 1 with remain 0 makes the print step below show
                        // the whole string at once: for "Hello", i becomes 4, ++i gives 5,
                        // Substring(0, 5) is the full text, and the end check then starts the
                        // wait.
                        i = text.Length - 1;
                        remain = 0;
                        touched = false;
                        lastWriteSkippedTime = Time.time;
                    }
                    else
                    {
                        // remain counts down frame time; with Speed 0.08 at 60 fps, a character
                        // appears about every fifth frame, and the first appears immediately
                        // because remain starts at 0.
                        remain -= Time.deltaTime;  // 経過時間を計算しておく
                    }

                    if (remain <= 0)
                    {
                        TMProText.text = text.Substring(0, ++i);        // 1文字描画

                        //　最後に表示された文字が空白以外で
                        //SE再生
                        var lastStr = TMProText.text;
                        // The character sound plays for each printed step whose last character is
                        // not a space; a skip prints the rest in one step and plays it once.
                        if(lastStr.Length > 0 && lastStr.Substring(lastStr.Length - 1, 1) != " ")
                        {
                            SingletonMonoBehaviour<SeManager>.Instance.Play(NameSE.serihu_ppp);
                        }
                         
                        remain = Speed;                                 // 経過時間をリセット
                    }

                    // Once the last character is shown, the page-feed wait begins and the
                    // indicator appears.
                    if (i >= text.Length)                                   // 文字列を描画し切ったら改ページ待ち状態にする。
                    {
                        SetPageFeedWaitingState(true);
                        break;
                    }
                    yield return new WaitForEndOfFrame();
                }
                textWriting = false;        // テキスト順次描画完了
                MyLogger.Log("MessageWindow textWriting false");
                isFirstPage = false;
            }
            //　すべての文字を表示したら改ページ待ちを終了する。

            SetPageFeedWaitingState(false);
            // The last page gets no tap wait, because its feed wait is cleared right after
            // printing; OnCompleted follows after OnCompletedDelay seconds, or in the same frame
            // when the delay is 0 or less.
            if (OnCompletedDelay > 0)
            {
                yield return new WaitForSeconds(OnCompletedDelay);
            }

            MyLogger.Log("MessageWindow Call OnCompleted");
            OnCompleted.Invoke();
        }

        void SetPageFeedWaitingState(bool waiting)
        {
            pageFeedWaiting = waiting;
            PageFeedWaitingIndicater.SetActive(waiting);
        }

        /// <summary>
        /// ウインドウがタップされたときに呼び出される。
        /// </summary>
        public void OnTouch()
        {
            // Only ends a page-feed wait, directly and without touched; unlike a click, it never
            // skips printing.
            if (pageFeedWaiting)
            {
                SingletonMonoBehaviour<SeManager>.Instance.Play(NameSE.button);
                SetPageFeedWaitingState(false);
            }
        }

        public UnityEvent GetOnPageFeededUnityEvent()
        {
            return this.OnPageFeeded;
        }
        public UnityEvent GetOnCompletedUnityEvent()
        {
            return this.OnCompleted;
        }

        public float LastWriteSkippedTime
        {
            get
            {
                return this.lastWriteSkippedTime;
            }
        }

        public void FlashText()
        {
            // Requests a skip of the page being printed; it is ignored outside printing, so it
            // cannot end a page-feed wait.
            if(IsTextWriting)
            {
                touched = true;
            }
        }

        public bool IsTextWriting
        {
            get
            {
                return this.textWriting;
            }
        }
    }
}
