// Stand-in for TextMesh Pro (TMPro): text components that hold their text, and TMP_InputField, which raises
// onValueChanged when its text changes and onEndEdit when editing ends.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        // Nothing is laid out: a glyph is taken as half of TMP's default 36-point size wide.
        const float GlyphAdvance = 18f;

        [SerializeField] protected string m_text = "";

        public virtual string text { get { return m_text; } set { m_text = value; } }
        public float preferredWidth { get { return m_text == null ? 0f : m_text.Length * GlyphAdvance; } }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] protected string m_Text = "";
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();

        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }

        public string text
        {
            get { return m_Text; }
            set
            {
                if (value == null) value = "";
                if (m_Text == value) return;
                m_Text = value;
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        // Editing ends (the start program's "done" after typing): raises onEndEdit with the text.
        public void DeactivateInputField() { m_OnEndEdit.Invoke(m_Text); }
    }
}
