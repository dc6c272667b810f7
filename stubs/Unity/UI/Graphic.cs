// Stand-in for Unity's UI package (UnityEngine.UI): Graphic, MaskableGraphic and Image.
// Nothing is drawn; the values a renderer would use are kept for the player to read.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;
        private Color m_CrossFadeColor = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        /// <summary>Whether taps on this graphic are caught (and so blocked from what is behind it).</summary>
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

        /// <summary>The tint a Selectable's colour transition applied on top of color (Unity keeps it
        /// in the CanvasRenderer). White when untinted.</summary>
        public Color crossFadeColor { get { return m_CrossFadeColor; } }

        /// <summary>Sets the tint at once; the fade over duration is not animated.</summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            if (!useAlpha) targetColor.a = m_CrossFadeColor.a;
            m_CrossFadeColor = targetColor;
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }
}
