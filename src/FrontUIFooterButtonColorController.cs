/*
 * Highlights at most one of the four footer buttons. SetBlueColor first sets all four to false and
 * then sets only the target to true, so Button.None leaves every button unhighlighted.
 */
using UnityEngine;

namespace naichilab
{
    public class FrontUIFooterButtonColorController : MonoBehaviour
    {
        [SerializeField]
        private ButtonColorInitializer FieldButton;

        [SerializeField]
        private ButtonColorInitializer StatusButton;

        [SerializeField]
        private ButtonColorInitializer DictionaryButton;

        [SerializeField]
        private ButtonColorInitializer OptionButton;

        public void SetBlueColor(Button target)
        {
            this.FieldButton.SetColor(false);
            this.StatusButton.SetColor(false);
            this.DictionaryButton.SetColor(false);
            this.OptionButton.SetColor(false);
            switch (target)
            {
                case Button.Field:
                    this.FieldButton.SetColor(true);
                    break;
                case Button.Status:
                    this.StatusButton.SetColor(true);
                    break;
                case Button.Dictionary:
                    this.DictionaryButton.SetColor(true);
                    break;
                case Button.Option:
                    this.OptionButton.SetColor(true);
                    break;
            }
        }

        /// <summary>
        /// The nested Button enum names the four footer buttons and differs from
        /// UnityEngine.UI.Button.
        /// </summary>
        public enum Button
        {
            None,
            Field,
            Status,
            Dictionary,
            Option,
        }
    }
}
