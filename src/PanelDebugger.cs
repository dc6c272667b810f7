/*
 * On Start, looks for an Image whose sprite has the debug background name. In debug mode that
 * Image gets a random colour at 0.6 alpha; otherwise it is removed. Other images, and objects
 * without an Image, are left alone.
 */
namespace naichilab
{
    using UnityEngine;
    using UnityEngine.UI;

    public class PanelDebugger : MonoBehaviour
    {
        private const string SPRITENAME = "BackGroundForDebug";

        private void Start()
        {
            var image = this.GetComponent<Image>();
            if (image != null)
            {
                // Matches by sprite name only, so any sprite with that name is treated the same
                // way.
                if (image.sprite != null && image.sprite.name == SPRITENAME)
                {
                    if (SingletonMonoBehaviour<GameManager>.Instance.IsDebugMode)
                    {
                        // ランダムな色を表示するだけ
                        float r = Random.Range(0.0f, 1.0f); // 0.0～1.0の間でランダムに数値を設定
                        float g = Random.Range(0.0f, 1.0f);
                        float b = Random.Range(0.0f, 1.0f);
                        float a = 0.6f;

                        image.color = new Color(r, g, b, a);
                    }
                    else
                    {
                        // Only the Image component is destroyed; the GameObject and its children
                        // remain.
                        Destroy(image);
                    }
                }
            }
        }
    }
}
