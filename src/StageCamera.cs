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

        private bool zoomed = false;
        private Vector3 originalPosition;
        private float originalSize;

        void Awake()
        {
            cam = GetComponent<Camera>();
        }

        /// <summary>
        /// centerを画面の中心にして、ratio倍に拡大する
        /// </summary>
        public void Zoom(Vector2 center, float ratio)
        {
            if (ratio <= 0)
            {
                MyLogger.LogWarning("StageCamera.Zoom : ratio should be grater than 0. " + ratio);
                ratio = 1;
            }

            // ズーム前の状態を覚えておく（ズーム中に呼ばれた場合は最初の状態のまま）
            if (!zoomed)
            {
                originalPosition = transform.position;
                originalSize = cam.orthographicSize;
                zoomed = true;
            }

            transform.position = new Vector3(center.x, center.y, originalPosition.z);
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
    }
}
