/*
 * Converts the smart banner height from dp into world units: the density comes from the screen
 * dpi, the banner's dp height is picked from the screen's height in dp, and the banner's pixels
 * are then scaled by the camera's units per pixel and rounded up.
 */
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// 広告の大きさを求める
    /// </summary>
    public static class AdSizeUtil
    {
        // dpiが取れない端末で使う値（Androidの基準密度）
        private const float DEFAULT_DPI = 160f;

        /// <summary>
        /// AdMobのスマートバナーの高さを、ワールド座標（1px = 1Unitの基準画面 640x1136）で返す。
        /// スマートバナーは画面の高さが400dp以下なら32dp、720dp以下なら50dp、それより大きければ90dp。
        /// </summary>
        public static int GetAdMobHeight()
        {
            // Screen.dpi reports 0 when unknown; the fallback gives density 1, so dp and pixels
            // are then equal.
            float dpi = Screen.dpi > 0 ? Screen.dpi : DEFAULT_DPI;
            float density = dpi / 160f;

            float screenHeightDp = Screen.height / density;
            float bannerHeightDp;
            if (screenHeightDp <= 400)
            {
                bannerHeightDp = 32;
            }
            else if (screenHeightDp <= 720)
            {
                bannerHeightDp = 50;
            }
            else
            {
                bannerHeightDp = 90;
            }

            // Example: dpi 320 gives density 2; a 1920 px high screen is 960 dp, over 720, so the
            // banner is 90 dp, which is 180 px.
            float bannerHeightPx = bannerHeightDp * density;

            // カメラは基準画面が収まるように表示されるので、1pxあたりのUnit数は幅と高さの比の大きい方
            float unitsPerPixel = Mathf.Max(
                (float)CameraSizeInitializer.BaseScreenWidth / Screen.width,
                (float)CameraSizeInitializer.BaseScreenHeight / Screen.height);

            // Continuing the example, if the larger ratio is 0.6 this returns CeilToInt(108) =
            // 108; rounding up keeps the space reserved for the banner from ever falling short.
            return Mathf.CeilToInt(bannerHeightPx * unitsPerPixel);
        }
    }
}
