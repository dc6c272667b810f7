/*
 * Counts time in Update while enabled and calls the manager's GenerateEvent each time the wait
 * passes. The wait is the one-time delay if one is set, otherwise the regular interval. Each
 * firing clears the delay and restarts the count.
 */
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// 有効な間、一定間隔ごとにイベント（吹き出し）の発生を依頼するタイマー
    /// </summary>
    public class EventGenerateTimer : MonoBehaviour, IEventGenerateTimer
    {
        private float interval;
        private IEventGenerateManager manager;
        private bool generating = false;

        // 次の1回だけ使う待ち時間。0なら通常の間隔
        private float delayOnce = 0;

        // 前回の依頼からの経過時間
        private float elapsed = 0;

        public void SetInterval(float interval)
        {
            this.interval = interval;
        }

        public void SetEventManager(IEventGenerateManager manager)
        {
            this.manager = manager;
        }

        public void EnableGenerating(bool enable)
        {
            // 止まっていた状態から動かす時は、そこから待ち直す
            if (enable && !this.generating)
            {
                this.elapsed = 0;
            }

            // 止める時は出ている吹き出しも消す（フィールド以外のウィンドウに残さない）
            if (!enable && this.generating && this.manager != null)
            {
                this.manager.HideEventBalloon();
            }

            this.generating = enable;
        }

        public void SetDelayOnce(float delay)
        {
            this.delayOnce = delay;
            // Resetting elapsed makes the delay count from this call.
            this.elapsed = 0;
        }

        private void Update()
        {
            if (!this.generating || this.manager == null)
            {
                return;
            }

            // Example: interval 30 and SetDelayOnce(5) fire after 5 s, then every 30 s. A wait of
            // 0 or less never fires.
            float wait = this.delayOnce > 0 ? this.delayOnce : this.interval;
            if (wait <= 0)
            {
                return;
            }

            this.elapsed += Time.deltaTime;
            if (this.elapsed >= wait)
            {
                // Elapsed restarts at zero instead of keeping the overshoot, so a long frame
                // yields at most one event.
                this.elapsed = 0;
                this.delayOnce = 0;
                this.manager.GenerateEvent();
            }
        }
    }
}
