/*
 * Handles the review prompt dialog. Agreeing records ReviewStatus.Cooperated and opens the store,
 * declining records MataKondo, and closing leaves the status unchanged. Each button then closes
 * the dialog.
 */
namespace naichilab
{
    /// <summary>
    /// Dialog_Reviewを表示しているシーンにアタッチして下さい。
    /// </summary>
    public class Dialog_ReviewSceneManager : SingletonMonoBehaviour<Dialog_ReviewSceneManager>
    {
        #region Button Events

        public void IiyoButtonClick()
        {
            GameManager.Instance.SaveData.ReviewStatus(ReviewStatus.Cooperated);
            GameManager.Instance.SocialConnectorAdapter.OpenStore();
            GameManager.Instance.SceneSwitcher.CloseDialog();
        }

        public void MataKondoButtonClick()
        {
            GameManager.Instance.SaveData.ReviewStatus(ReviewStatus.MataKondo);
            GameManager.Instance.SceneSwitcher.CloseDialog();
        }

        public void CloseButtonClick()
        {
            GameManager.Instance.SceneSwitcher.CloseDialog();
        }
        #endregion
    }
}
