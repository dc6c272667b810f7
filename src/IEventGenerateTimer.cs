/*
 * Sets up a timer with an interval and a target manager, switches it on or off, and sets a
 * one-time delay.
 */
namespace naichilab
{
    /// <summary>
    /// 一定間隔でイベント発生を依頼するタイマーのインターフェース
    /// </summary>
    public interface IEventGenerateTimer
    {
        void SetInterval(float interval);
        void SetEventManager(IEventGenerateManager manager);

        void EnableGenerating(bool enable);

        /// <summary>
        /// 次の1回だけ、間隔の代わりにdelay秒待つ
        /// </summary>
        void SetDelayOnce(float delay);
    }
}
