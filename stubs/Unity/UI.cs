// Stand-in for the Unity engine's UI components (UnityEngine.UI): they hold their values and
// render nothing.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] int m_FontSize = 14;
        [SerializeField] bool m_BestFit;

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public bool resizeTextForBestFit { get { return m_BestFit; } set { m_BestFit = value; } }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        /// <summary>
        /// Unity returns without selecting when EventSystem.current is null; this stub has no such
        /// check.
        /// </summary>
        public virtual void Select() { EventSystem.current.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable { }

    public class ToggleGroup : MonoBehaviour { }

    public class Toggle : Selectable
    {
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        /// <summary>Called with the new value when it changes (the scene's wiring).</summary>
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public ToggleGroup group { get { return m_Group; } set { m_Group = value; } }

        /// <summary>Turning a grouped toggle on turns the others of its group off.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                // Unlike Unity's ToggleGroup, nothing here keeps the last toggle of a group on:
                // turning any grouped toggle off always succeeds.
                if (value && m_Group != null)
                    foreach (Toggle t in EngineHost.Live<Toggle>())
                        if (t != this && t.m_Group == m_Group) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";
        /// <summary>The Text that shows the value; its first Text child when not set.</summary>
        public Text textComponent;
        [NonSerialized] bool m_Focused;

        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? "";
                // Unity updates only the assigned textComponent; this stub falls back to the first
                // child Text.
                Text shown = textComponent != null ? textComponent : ShownText();
                if (shown != null) shown.text = m_Text;
            }
        }

        Text ShownText()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Text t = transform.GetChild(i).gameObject.GetComponent<Text>();
                if (t != null) return t;
            }
            return null;
        }

        public bool isFocused { get { return m_Focused; } }
        public void ActivateInputField() { m_Focused = true; }
        public void DeactivateInputField() { m_Focused = false; }
        /// <summary>
        /// Empty here; Unity moves the caret to the end.
        /// </summary>
        public void MoveTextEnd(bool shift) { }
        public override void Select() { base.Select(); m_Focused = true; }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value;
        public float value { get { return m_Value; } set { m_Value = Math.Clamp(value, 0f, 1f); } }
    }

    public class LayoutElement : MonoBehaviour
    {
        [SerializeField] float m_MinWidth = -1, m_MinHeight = -1;
        public float minWidth { get { return m_MinWidth; } set { m_MinWidth = value; } }
        public float minHeight { get { return m_MinHeight; } set { m_MinHeight = value; } }
    }
}
