/*
 * Starts an event, reports whether one is running, and receives clicks on answers A and B.
 */
namespace naichilab
{
    /// <summary>
    /// イベントの開始から回答、終了までを進めるオブジェクトのインターフェース
    /// </summary>
    public interface IEventProcessor
    {
        bool IsEventProcessing();

        void OnSelectionAClicked();
        void OnSelectionBClicked();

        void EventStart(EventScriptableObject ev);
    }
}
