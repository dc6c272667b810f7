/*
 * Takes the balloon display to use, turns timer requests into event balloons, and can hide the
 * current balloon.
 */
namespace naichilab
{
    /// <summary>
    /// イベント吹き出しの発生を管理するオブジェクトのインターフェース
    /// </summary>
    public interface IEventGenerateManager
    {
        void SetEventBalloons(IEventBalloons balloons);

        /// <summary>
        /// タイマーから呼ばれ、吹き出しを出す（出ていれば別のイベントに差し替える）
        /// </summary>
        void GenerateEvent();

        void HideEventBalloon();
    }
}
