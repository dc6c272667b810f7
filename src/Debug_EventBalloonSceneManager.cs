/*
 * Debug scene that shows the character, then one second later writes a notice in the message
 * window and shows a random balloon from the assigned EventBalloons.
 */
namespace naichilab
{
    /// <summary>
    /// 吹き出し表示デバッグシーンにアタッチして使用して下さい。
    /// </summary>
    public class Debug_EventBalloonSceneManager : SingletonMonoBehaviour<Debug_EventBalloonSceneManager>
    {
        #region Public common Value

        public EventBalloons eventBalloons;

        #endregion

        #region Private value

        private int count = 10;

        #endregion

        #region MonoBehaviour

        private void Start()
        {
            GameManager.Instance.CharacterManager.ShowCharacter();

            // Invoke finds Initialize by this name string, so renaming the method stops it from
            // being called without any compile error.
            Invoke("Initialize", 1.0f);
        }

        private void Initialize()
        {
            GameManager.Instance.MessageWindowManager.Write("イベントバルーンのデバッグシーンです。");
            eventBalloons.ShowRandomBalloon();
        }
        #endregion
    }
}
