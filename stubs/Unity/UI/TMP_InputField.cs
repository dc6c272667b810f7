// Stand-in for the TextMeshPro package (TMPro.TMP_InputField): the edited text, with
// onValueChanged(string) fired when it changes. The player types by setting text.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>Null is stored as empty; a different value fires onValueChanged.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? string.Empty;
                if (m_Text == value) return;
                m_Text = value;
                m_OnValueChanged.Invoke(m_Text);
            }
        }
    }
}
