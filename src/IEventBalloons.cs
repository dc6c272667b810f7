/*
 * Shows, hides and reports the event balloon, and handles a click for a given event.
 */
namespace naichilab
{
    /// <summary>
    /// イベント吹き出しの表示を行うオブジェクトのインターフェース
    /// </summary>
    public interface IEventBalloons
    {
        void ShowRandomBalloon();
        void BalloonClicked(EventScriptableObject ev);
        void HideEventBalloon();

        bool IsBalloonExist { get; }
    }
}
