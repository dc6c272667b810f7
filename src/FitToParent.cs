/*
 * On Awake, reparents this object under the assigned RectTransform and zeroes its anchored
 * position and size delta, so it exactly matches the anchor area it already has.
 */
using UnityEngine;

namespace naichilab
{
    public class FitToParent : MonoBehaviour
    {
        [SerializeField]
        private RectTransform parent;

        private void Awake()
        {
            this.gameObject.transform.SetParent(parent.transform);

            var rect = GetComponent<RectTransform>();
            rect.anchoredPosition = Vector2.zero;
            rect.sizeDelta = Vector2.zero;
        }
    }
}
