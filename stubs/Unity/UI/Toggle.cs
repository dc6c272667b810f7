// Stand-in for Unity's UI package (UnityEngine.UI.Toggle): isOn with onValueChanged(bool), plus
// Click() for the player.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] private bool m_IsOn;
        [SerializeField] private ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>Setting a different value fires onValueChanged with it; the same value does nothing.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                m_OnValueChanged.Invoke(m_IsOn);
            }
        }

        /// <summary>Player helper: a tap on the toggle. Does nothing unless it is active in the
        /// hierarchy, enabled and interactable; else goes Pressed then Normal and flips isOn.
        /// Returns whether it flipped.</summary>
        public bool Click()
        {
            if (!PressAndRelease()) return false;
            isOn = !isOn;
            return true;
        }
    }
}
