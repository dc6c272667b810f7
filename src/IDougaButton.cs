/*
 * Lets the video-ad logic read reward readiness and the spawn position, and drive the button's
 * animation and image without knowing its component.
 */
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// 動画広告ボタンのインターフェース
    /// </summary>
    public interface IDougaButton
    {
        /// <summary>
        /// ボタンが降りていて、押せば報酬を受け取れる状態か
        /// </summary>
        bool CanReward { get; }

        /// <summary>
        /// 報酬オーブが出てくる位置（オーブ生成エリアの座標）
        /// </summary>
        Vector2 OrbSpawnPosition { get; }

        void Down();
        void Up();
        void Reset();

        void ShowImage();
        void HideImage();
    }
}
