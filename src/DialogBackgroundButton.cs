/*
 * Sets whether the attached Button can be pressed, based on its mode. In Help mode the button is
 * enabled only once the first-play-done flag is saved as true.
 */
using UnityEngine.UI;

namespace naichilab
{
    [UnityEngine.RequireComponent(typeof(Button))]
    public class DialogBackgroundButton : UnityEngine.MonoBehaviour
    {
        public enum eMode
        {
            Help,
        }

        #region Serialize Field

        [UnityEngine.SerializeField]
        private eMode Mode;

        #endregion

        #region Private Field

        private Button btn;

        #endregion

        #region MonoBehaviour

        private void Awake()
        {
            // RequireComponent on the class keeps a Button on this object, so this lookup has one
            // to find.
            btn = GetComponent<Button>();
        }
        void Start()
        {
            // Any mode without a case keeps the default of true.
            bool interactable = true;
            switch (Mode)
            {
                case eMode.Help:
                    interactable = GameManager.Instance.SaveData.FirstPlayDone();
                    break;
            }

            btn.interactable = interactable;
        }

        #endregion
    }
}
