/*
 * Zooms an orthographic camera onto a point given relative to the background origin, and restores
 * it afterwards. Zoom saves the camera's position and orthographicSize only on its first call.
 * Repeated zooms therefore all scale from that first state, and a single ResetZoom returns to it.
 * ResetZoom does nothing unless a zoom is active.
 */
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// ステージカメラの倍率などを管理する。
    /// イベント中は指定位置を中心にズームし、終わったら元に戻す。
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class StageCamera : MonoBehaviour
    {
        private Camera cam;

        /// <summary>
        /// True from the first Zoom until ResetZoom. It guards both the saving and the restoring of
        /// the original state.
        /// </summary>
        private bool zoomed = false;
        private Vector3 originalPosition;
        private float originalSize;

        void Awake()
        {
            cam = GetComponent<Camera>();
        }

        /// <summary>
        /// centerを画面の中心にして、ratio倍に拡大する。
        /// centerはイベントの他の位置（吹き出し・キャラクター）と同じく背景の原点からの座標
        /// </summary>
        public void Zoom(Vector2 center, float ratio)
        {
            // ズーム前の状態を覚えておく（ズーム中に呼ばれた場合は最初の状態のまま）
            if (!zoomed)
            {
                originalPosition = transform.position;
                originalSize = cam.orthographicSize;
                zoomed = true;
            }

            Vector3 origin = GetBackgroundOrigin();
            // The origin object is looked up on every call. The z of the saved position is kept,
            // so the camera's depth never changes while zoomed.
            transform.position = new Vector3(origin.x + center.x, origin.y + center.y, originalPosition.z);
            // Derived from the saved size, not the current one. With originalSize 5 and ratio 2
            // the size becomes 2.5. Zooming again with ratio 2 also gives 2.5, not 1.25.
            cam.orthographicSize = originalSize / ratio;
        }

        /// <summary>
        /// ズーム前の位置と大きさに戻す
        /// </summary>
        public void ResetZoom()
        {
            if (!zoomed)
            {
                return;
            }

            transform.position = originalPosition;
            cam.orthographicSize = originalSize;
            zoomed = false;
        }

        /// <summary>
        /// 背景の原点のワールド座標。背景の原点に合わせるオブジェクト（MoveToBackgroundOrigin）の位置を使う
        /// </summary>
        private Vector3 GetBackgroundOrigin()
        {
            MoveToBackgroundOrigin origin = FindObjectOfType<MoveToBackgroundOrigin>();
            if (origin == null)
            {
                MyLogger.LogWarning("StageCamera : background origin is missing.");
                // With no origin object, center is used directly as a world position.
                return Vector3.zero;
            }

            return origin.transform.position;
        }
    }
}
