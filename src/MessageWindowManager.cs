/*
 * Plain-class bridge between game code and the single registered message window. Write and clear
 * calls are forwarded once a window is set. The window's page-feed and completion events are
 * turned into one replaceable callback each. SetMessageWindow subscribes the private handlers, so
 * callers change behaviour by swapping callbacks rather than by adding listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace naichilab
{
    public class MessageWindowManager : IMessageWindowManager
    {
        IMessageWindow messageWindow;
        Action pageFeedCallback;
        Action completedCallback;

        /// <summary>
        /// Each call adds the handlers to the given window's events again, so registering the same
        /// window twice makes each event run its callback twice.
        /// </summary>
        public void SetMessageWindow(IMessageWindow messageWindow)
        {
            this.messageWindow = messageWindow;
            this.messageWindow.GetOnPageFeededUnityEvent().AddListener(OnPageFeeded);
            this.messageWindow.GetOnCompletedUnityEvent().AddListener(OnCompleted);
        }

        public void Write(string text)
        {
            // Without a window, the write and clear calls log a warning and do nothing.
            if (messageWindow == null)
            {
                MyLogger.LogWarning("messageWindowがセットされていません");
                return;
            }
            messageWindow.WriteStart(text);
        }
        public void Write(IEnumerable<string> textList)
        {
            if (messageWindow == null)
            {
                MyLogger.LogWarning("messageWindowがセットされていません");
                return;
            }
            messageWindow.WriteStart(textList);
        }

        public void Clear()
        {
            if (messageWindow == null)
            {
                MyLogger.LogWarning("messageWindowがセットされていません");
                return;
            }
            messageWindow.Clear();
        }

        public void SetPageFeedCallback(Action callback)
        {
            // Replaces any earlier callback; only one is kept per event.
            pageFeedCallback = callback;
        }
        public void SetCompletedCallback(Action callback)
        {
            completedCallback = callback;
        }
        public bool HasPageFeedCallback
        {
            get
            {
                return (pageFeedCallback != null);
            }
        }

        public bool HasCompletedCallback
        {
            get
            {
                return (completedCallback != null);
            }
        }

        public void ClearCallback()
        {
            // Both callbacks become null, so later window events only log.
            pageFeedCallback = null;
            completedCallback = null;
        }

        private void OnPageFeeded()
        {
            MyLogger.Log("Message Window PageFeed Callback is called.");
            // With no callback set, the event is only logged.
            if (pageFeedCallback != null)
            {
                pageFeedCallback();
            }
        }

        private void OnCompleted()
        {
            MyLogger.Log("Message Window Complete Callback is called.");
            if (completedCallback != null)
            {
                completedCallback();
            }
        }

        /// <summary>
        /// Unlike the write and clear methods, this member and the two below read messageWindow
        /// without a null check, so a window must be set before they are used.
        /// </summary>
        public float LastWriteSkippedTime
        {
            get
            {
                return messageWindow.LastWriteSkippedTime;
            }
        }

        public void FlashText()
        {
            messageWindow.FlashText();
        }

        public bool IsTextWriting
        {
            get
            {
                return messageWindow.IsTextWriting;
            }
        }
    }
}
