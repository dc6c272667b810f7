// Stand-in for Unity's UI package (UnityEngine.UI.Button): onClick, plus Click() for the player.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        /// <summary>Player helper: a tap on the button. Does nothing unless the button is active in the
        /// hierarchy, enabled and interactable; else goes Pressed then Normal and invokes onClick,
        /// in Unity's order (pointer down, pointer up, click). Returns whether it clicked.</summary>
        public bool Click()
        {
            if (!PressAndRelease()) return false;
            m_OnClick.Invoke();
            return true;
        }
    }
}
