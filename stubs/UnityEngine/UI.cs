// Stand-in for Unity UI (UnityEngine.UI, .EventSystems, .Events): components as plain state; the host reads
// Text components to show the screen and calls pointer handlers for taps. Not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // The listeners stand for the inspector's persistent calls: Instantiate points them at the copied objects.
    [Serializable]
    public class UnityEvent
    {
        [SerializeField] internal List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
    }
}

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] internal Color m_Color = Color.white;
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Image : Graphic
    {
        [SerializeField] internal Sprite m_Sprite;
        [SerializeField] internal float m_FillAmount = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp(value, 0f, 1f); } }
    }

    public class Text : Graphic
    {
        [SerializeField] internal string m_Text = string.Empty;
        [SerializeField] internal FontStyle m_FontStyle;
        public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
        public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] internal bool m_Interactable = true;
        [SerializeField] internal Graphic m_TargetGraphic;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
    }

    /// <summary>
    /// Nothing here handles the pointer or checks interactable: onClick fires only when the host
    /// invokes it, unlike Unity's Button, which invokes onClick on a click while interactable.
    /// </summary>
    public class Button : Selectable
    {
        [SerializeField] Events.UnityEvent m_OnClick = new Events.UnityEvent();
        public Events.UnityEvent onClick { get { return m_OnClick; } }
    }

    public class Slider : Selectable
    {
        [SerializeField] internal float m_Value, m_MinValue, m_MaxValue = 1f;
        public float minValue { get { return m_MinValue; } set { m_MinValue = value; } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; } }
        /// <summary>
        /// Setting the value only clamps it; unlike Unity, no onValueChanged event exists here, so
        /// none is raised.
        /// </summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); } }
    }

    public class Toggle : Selectable
    {
        [SerializeField] internal bool m_IsOn;
        /// <summary>
        /// Unlike Unity's Toggle, setting isOn raises no onValueChanged here.
        /// </summary>
        public bool isOn { get { return m_IsOn; } set { m_IsOn = value; } }
    }

    public class InputField : Selectable
    {
        [SerializeField] internal string m_Text = string.Empty;
        public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
        }

        [SerializeField] internal List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] internal int m_Value;
        [SerializeField] internal Text m_CaptionText;
        public List<OptionData> options { get { return m_Options; } set { m_Options = value; } }
        /// <summary>
        /// Any number is stored, and the caption changes only for an index within the options. No
        /// onValueChanged is raised, whereas Unity raises it when the value changes.
        /// </summary>
        public int value { get { return m_Value; } set { m_Value = value; if (m_CaptionText != null && value >= 0 && value < m_Options.Count && m_Options[value].text != null) m_CaptionText.text = m_Options[value].text; } }
        public Text captionText { get { return m_CaptionText; } set { m_CaptionText = value; } }
    }
}
