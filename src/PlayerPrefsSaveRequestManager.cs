/*
 * Batches PlayerPrefs writes: callers set SaveRequested, and Update saves at most once per
 * AutoSaveInterval seconds. The app saves immediately whenever it is paused. In debug mode it also
 * records the key/value pairs passed to AddQueue and prints them in the save log, emptying the
 * record each time.
 */
namespace naichilab
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using UnityEngine;

    public class PlayerPrefsSaveRequestManager : MonoBehaviour
    {
        public bool SaveRequested { get; set; }

        public float AutoSaveInterval = 3f;

        /// <summary>
        /// Created only in debug mode, and every use is guarded by isLogDetail.
        /// </summary>
        Queue<string> Keys;
        Queue<string> Values;

        /// <summary>
        /// Starts at 0, so a request made after the first 3 seconds saves on the next frame.
        /// </summary>
        private float LastSaved;

        private bool isLogDetail;

        void Start()
        {
            this.isLogDetail = SingletonMonoBehaviour<GameManager>.Instance.IsDebugMode;

            if (this.isLogDetail)
            {
                this.Keys = new Queue<string>();
                this.Values = new Queue<string>();
            }
        }

        void Update()
        {
            // E.g. with the last save at 10.0 and interval 3, a request waits until Time.time
            // passes 13.0.
            if (this.SaveRequested && this.LastSaved + this.AutoSaveInterval < Time.time)
            {
                this.SaveImmediate();
            }
        }

        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                // Saves on pause even when no request is pending.
                this.SaveImmediate();
            }
        }

        /// <summary>
        /// Records the pair for the log only; it does not write to PlayerPrefs.
        /// </summary>
        public void AddQueue(string key, string value)
        {
            if (this.isLogDetail)
            {
                this.Keys.Enqueue(key);
                this.Values.Enqueue(value);
            }
        }

        public string GetSavedMessage()
        {
            StringBuilder message = new StringBuilder();
            message.Append("PlayerPrefs Saved!!");

            if (this.isLogDetail)
            {
                while (this.Keys.Any())
                {
                    var key = this.Keys.Dequeue();
                    // Keys and Values are always enqueued together, so they stay paired.
                    var value = this.Values.Dequeue();

                    message.Append(string.Format(" [{0} = {1}]", key, value));
                }
            }

            return message.ToString();
        }

        public void SaveImmediate()
        {
            SingletonMonoBehaviour<GameManager>.Instance.SaveData.LastUpdated(System.DateTime.Now);
            PlayerPrefs.Save();
            MyLogger.Log(this.GetSavedMessage());

            // Clearing the flag and stamping the time restart the interval, whether the save came
            // from Update, a pause or a direct call.
            this.SaveRequested = false;
            this.LastSaved = Time.time;
        }
    }
}
