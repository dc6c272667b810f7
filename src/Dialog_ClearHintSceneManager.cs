/*
 * Both buttons of the clear-hint dialog only close it through SceneSwitcher.CloseDialog and change
 * nothing else.
 */
namespace naichilab
{
    /// <summary>
    /// Dialog_ClearHintを表示しているシーンにアタッチして下さい。
    /// </summary>
    public class Dialog_ClearHintSceneManager : SingletonMonoBehaviour<Dialog_ClearHintSceneManager>
    {
        #region Button Events

        public void OKButtonClick()
        {
            GameManager.Instance.SceneSwitcher.CloseDialog();
        }

        public void CloseButtonClick()
        {
            GameManager.Instance.SceneSwitcher.CloseDialog();
        }

        #endregion
    }
}
