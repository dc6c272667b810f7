/*
 * In Awake, points a canvas at GameManager's stage or UI camera and applies the configured sorting
 * layer and order. The render mode changes to WorldSpace only in a coroutine after
 * WaitForEndOfFrame, so the first frame renders in the mode set on the component.
 */
using UnityEngine;
using System.Collections;

namespace naichilab
{
    public class CanvasInitializer : MonoBehaviour
    {
        public enum Cameras
        {
            Stage,
            UI,
        }

        [SerializeField]
        private Cameras RenderCamera;

        [SerializeField]
        private int SortingOrder;

        /// <summary>
        /// Defaults to the "Background" sorting layer unless another name is set on the component.
        /// </summary>
        [SerializeField]
        private string SortingLayerName = "Background";

        // Use this for initialization
        void Awake()
        {
            var canvas = GetComponent<Canvas>();

            if (RenderCamera == Cameras.Stage)
            {
                // 2D背景はステージに向けて描画
                canvas.worldCamera = GameManager.Instance.StageCamera;
            }
            else
            {
                // UIの描画はUIに向けて描画
                canvas.worldCamera = GameManager.Instance.UICamera;
            }
            canvas.sortingLayerName = SortingLayerName;
            canvas.sortingOrder = SortingOrder;

            StartCoroutine(SwitchToWorldSpace());
        }

        IEnumerator SwitchToWorldSpace()
        {
            yield return new WaitForEndOfFrame();
            // 1フレーム後にRenderModeをWorldSpaceに切り替える
            var canvas = GetComponent<Canvas>();
            canvas.renderMode = RenderMode.WorldSpace;
        }
    }
}
