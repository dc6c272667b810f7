/*
 * Handles the review prompt shown at the ending. Agreeing records ReviewStatus.Cooperated and
 * opens the store, declining records MataKondo, and closing records nothing. Every button then
 * goes to the Title window rather than closing a dialog.
 */
namespace naichilab
{
    /// <summary>
    /// Dialog_ReviewEndingを表示しているシーンにアタッチして下さい。
    /// </summary>
    public class Dialog_ReviewEndingSceneManager : SingletonMonoBehaviour<Dialog_ReviewEndingSceneManager>
    {
        #region Button Events

        public void IiyoButtonClick()
        {
            GameManager.Instance.SaveData.ReviewStatus(ReviewStatus.Cooperated);
            GameManager.Instance.SocialConnectorAdapter.OpenStore();
            GameManager.Instance.SceneSwitcher.ChangeWindow(Windows.Title);
        }

        public void MataKondoButtonClick()
        {
            GameManager.Instance.SaveData.ReviewStatus(ReviewStatus.MataKondo);
            GameManager.Instance.SceneSwitcher.ChangeWindow(Windows.Title);
        }

        public void CloseButtonClick()
        {
            GameManager.Instance.SceneSwitcher.ChangeWindow(Windows.Title);
        }

        #endregion
    }
}
