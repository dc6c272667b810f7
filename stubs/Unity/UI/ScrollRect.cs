// Stand-in for Unity's UI package (UnityEngine.UI.ScrollRect): the scrolled content and its
// normalized scroll position (0 = bottom, 1 = top). Nothing scrolls by itself.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private float m_VerticalNormalizedPosition = 1f;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }

        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            set { m_VerticalNormalizedPosition = value; }
        }
    }
}
