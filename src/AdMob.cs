/*
 * Tracks whether the banner is meant to be on screen: Show and Hide only flip IsShowing and log,
 * and each returns at once when the flag already holds the wanted value, so repeated calls change
 * nothing and log nothing. Show also logs the height from AdSizeUtil.
 */
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// AdMobのバナー広告の表示・非表示を切り替える。
    /// バナーは画面上部に出し、その高さはAdSizeUtil.GetAdMobHeightで求める。
    /// </summary>
    public class AdMob : MonoBehaviour
    {
        public bool IsShowing { get; private set; }

        public void Show()
        {
            if (IsShowing)
            {
                return;
            }

            IsShowing = true;
            MyLogger.Log("AdMob banner shown. height=" + AdSizeUtil.GetAdMobHeight());
        }

        public void Hide()
        {
            if (!IsShowing)
            {
                return;
            }

            IsShowing = false;
            MyLogger.Log("AdMob banner hidden.");
        }
    }
}
