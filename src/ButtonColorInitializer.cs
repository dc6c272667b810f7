/*
 * Keeps a Button's colour states in one of two presets: Start forces the Image tint to white and
 * applies the normal preset, and SetColor switches between that preset and an all-cyan one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
    /// <summary>
    /// ボタン色の初期化と再設定を行うクラス
    /// </summary>
    [RequireComponent(typeof(Image))]
    [RequireComponent(typeof(Button))]
    public class ButtonColorInitializer : MonoBehaviour
    {
        private Image img;

        private Button btn;

        void Start()
        {
            img = GetComponent<Image>();
            btn = GetComponent<Button>();
            img.color = Constants.ColorWhite;
            SetColor(false);
        }

        /// <summary>
        /// ボタンの色を変更する
        /// </summary>
        public void SetColor(bool blue)
        {
                // ColorBlock is a struct, so this copy is edited and assigned back; only
                // disabledColor is shared by both presets, and in the blue one hover and press
                // look the same as normal.
                var data = btn.colors;
            if(blue)
            {
                data.normalColor = Constants.ColorPanelCyan;
                data.highlightedColor = Constants.ColorPanelCyan;
                data.pressedColor = Constants.ColorPanelCyan;
            }
            else
            {
                data.normalColor = Constants.ButtonNormalColor;
                data.highlightedColor = Constants.ButtonHighlightedColor;
                data.pressedColor = Constants.ButtonPressedColor;
            }
            data.disabledColor = Constants.ButtonDisabledColor;
            btn.colors = data;
        }
    }
}
