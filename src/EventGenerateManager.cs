/*
 * Decides when a new event balloon may appear and passes the request on to the registered
 * IEventBalloons. A NullEventBalloons stands in from Awake and whenever null is registered, so
 * balloons is not null after Awake.
 */
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// イベント吹き出しの発生を管理する。
    /// 吹き出しを表示するEventBalloonsはシーン側から登録され、無ければNullEventBalloonsを使う。
    /// </summary>
    public class EventGenerateManager : MonoBehaviour, IEventGenerateManager
    {
        private IEventBalloons balloons;

        private void Awake()
        {
            MyLogger.Log("EventGenerateManager.Awake");
            balloons = new NullEventBalloons();
        }

        public void SetEventBalloons(IEventBalloons balloons)
        {
            MyLogger.Log("EventGenerateManager.SetEventBalloons " + balloons);
            if (balloons == null)
            {
                this.balloons = new NullEventBalloons();
                return;
            }

            this.balloons = balloons;
        }

        public void GenerateEvent()
        {
            // イベント中・ワールドセリフ中は出さない
            if (GameManager.Instance.EventProcessor.IsEventProcessing())
            {
                return;
            }

            // Requests made during an event or a world speech do nothing; the timer's next firing
            // tries again.
            if (GameManager.Instance.FrontUIManager.WorldSerihuProcessing)
            {
                return;
            }

            // 出ている吹き出しは寿命が来たので、別のイベントに差し替える
            if (balloons.IsBalloonExist)
            {
                // Hiding first clears the current event before a new one is chosen.
                balloons.HideEventBalloon();
            }

            balloons.ShowRandomBalloon();
        }

        public void HideEventBalloon()
        {
            balloons.HideEventBalloon();
        }
    }
}
