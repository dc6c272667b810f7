/*
 * On start, sets the save data's WorldSerihuLastNumber to 0 and EventPlayCount to 70, the same
 * reset Debug_AnySceneManager does when DebugWorldSerihu is on.
 */
namespace naichilab
{
    /// <summary>
    /// 文字表示デバッグシーンにアタッチして使用して下さい。
    /// </summary>
    public class Debug_WorldSerihuSceneManager : UnityEngine.MonoBehaviour
    {
        #region MonoBehaviour
        private void Start()
        {
            GameManager.Instance.SaveData.WorldSerihuLastNumber = 0;
            GameManager.Instance.SaveData.EventPlayCount = 70;
        }

        private void Update()
        {

        }
        #endregion
    }
}
