// Stand-in for Unity's UI package (UnityEngine.UI): Selectable, the base of Button, Toggle, Slider
// and input fields. It keeps interactable, the target graphic and the colour block, and calls
// DoStateTransition (Normal / Pressed / Disabled) when it is enabled, when interactable changes and
// while the player presses it (PressAndRelease). Pointer hover and keyboard selection are not modelled.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color selectedColor;
        public Color disabledColor;
        public float colorMultiplier;
        public float fadeDuration;

        /// <summary>Unity's defaults for a new Selectable.</summary>
        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = new Color(1f, 1f, 1f, 1f),
                    highlightedColor = new Color(245f / 255f, 245f / 255f, 245f / 255f, 1f),
                    pressedColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 1f),
                    selectedColor = new Color(245f / 255f, 245f / 255f, 245f / 255f, 1f),
                    disabledColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 128f / 255f),
                    colorMultiplier = 1f,
                    fadeDuration = 0.1f,
                };
            }
        }
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }

        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

        [SerializeField] private Transition m_Transition = Transition.ColorTint;
        [SerializeField] private ColorBlock m_Colors = ColorBlock.defaultColorBlock;
        [SerializeField] private Graphic m_TargetGraphic;
        [SerializeField] private bool m_Interactable = true;
        private bool isPointerDown;

        // Setters re-apply the current state only when the value changes, as Unity's do.
        public Transition transition
        {
            get { return m_Transition; }
            set { if (m_Transition == value) return; m_Transition = value; OnSetProperty(); }
        }

        /// <summary>A copy; assign it back to apply changes (Unity's struct semantics).</summary>
        public ColorBlock colors
        {
            get { return m_Colors; }
            set { if (m_Colors.Equals(value)) return; m_Colors = value; OnSetProperty(); }
        }

        public Graphic targetGraphic
        {
            get { return m_TargetGraphic; }
            set { if (ReferenceEquals(m_TargetGraphic, value)) return; m_TargetGraphic = value; OnSetProperty(); }
        }

        public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                OnSetProperty();
            }
        }

        public virtual bool IsInteractable() { return m_Interactable; }

        protected SelectionState currentSelectionState
        {
            get
            {
                if (!IsInteractable()) return SelectionState.Disabled;
                if (isPointerDown) return SelectionState.Pressed;
                return SelectionState.Normal;
            }
        }

        protected override void Awake()
        {
            if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
        }

        protected override void OnEnable()
        {
            isPointerDown = false;
            DoStateTransition(currentSelectionState, true);
        }

        protected override void OnDisable()
        {
            // Unity clears the tint here without calling DoStateTransition.
            isPointerDown = false;
            if (m_Transition == Transition.ColorTint && m_TargetGraphic != null)
                m_TargetGraphic.CrossFadeColor(Color.white, 0f, true, true);
        }

        private void OnSetProperty() { DoStateTransition(currentSelectionState, false); }

        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            if (!gameObject.activeInHierarchy) return;
            Color tint;
            switch (state)
            {
                case SelectionState.Highlighted: tint = m_Colors.highlightedColor; break;
                case SelectionState.Pressed: tint = m_Colors.pressedColor; break;
                case SelectionState.Selected: tint = m_Colors.selectedColor; break;
                case SelectionState.Disabled: tint = m_Colors.disabledColor; break;
                default: tint = m_Colors.normalColor; break;
            }
            if (m_Transition == Transition.ColorTint && m_TargetGraphic != null)
                m_TargetGraphic.CrossFadeColor(tint * m_Colors.colorMultiplier, instant ? 0f : m_Colors.fadeDuration, true, true);
        }

        /// <summary>A finger down then up on this control: Pressed, then back to its current state
        /// (Normal, or Disabled if it is no longer interactable). False, with no transition, when the
        /// control is inactive, disabled or not interactable, where Unity would ignore the tap.</summary>
        protected bool PressAndRelease()
        {
            if (!IsActive() || !IsInteractable()) return false;
            isPointerDown = true;
            DoStateTransition(currentSelectionState, false);
            isPointerDown = false;
            DoStateTransition(currentSelectionState, false);
            return true;
        }
    }
}
