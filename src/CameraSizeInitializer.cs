/*
 * Fits the camera to the 640 by 1136 layout, whose height over width is 1136 / 640 = 1.775, and
 * sets orthographic size 568, half of 1136, so one unit spans one layout pixel; an optional second
 * camera gets the same size.
 */
using UnityEngine;

namespace naichilab
{
    public class CameraSizeInitializer : MonoBehaviour
    {
        // 1px = 1Unit
        public const float PixelToUnits = 1f;

        // 基準となる画面サイズ
        public const int BaseScreenWidth = 640;
        public const int BaseScreenHeight = 1136;

        [SerializeField]
        private Camera SizeSynchronizeCamera;

        void Awake ()
        {
            var camera = gameObject.GetComponent<Camera>();

            var targetAspect = 1.775f;
            var windowaspect = (float) Screen.height / (float) Screen.width;
            // A 1536 x 2048 screen gives 1.333 < 1.775, so the viewport is 1.333 / 1.775 ≈ 0.751
            // wide at x ≈ 0.125; taller screens get a centred full-width band instead.
            if (targetAspect > windowaspect)
            {
                var viewportWidth = windowaspect / targetAspect;
                camera.rect = new Rect((1 - viewportWidth) / 2f, 0, viewportWidth, 1);
            }
            else
            {
                var viewportHeight = targetAspect / windowaspect;
                camera.rect = new Rect(0, (1 - viewportHeight) / 2f, 1, viewportHeight);
            }

            // 基準の画面サイズにあわせてカメラサイズを設定する
            camera.orthographicSize = 568f;
            if (SizeSynchronizeCamera != null)
            {
                SizeSynchronizeCamera.orthographicSize = camera.orthographicSize;
            }
        }
    }
}
