// Stand-in for the UnityEngine.UI controls: Selectable, Button, Toggle, ToggleGroup, Slider,
// Scrollbar and InputField. Presses and drags come from the host's `click` and `drag` (UIHost)
// through the pointer handler interfaces; values are clamped and their events fire on change, as in
// the engine.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Imitates the engine's selectable UI controls. Pointer handlers record press and hover state,
    /// Button and Toggle act on left clicks, a ToggleGroup switches its other members off, Slider
    /// clamps and rounds its value, and InputField passes its text to a label, with the value
    /// events firing only on a change.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }

        [SerializeField] private bool m_Interactable = true;
        /// <summary>
        /// The transition is stored but never applied: Unity tints or swaps the target graphic as
        /// the state changes, while this stub changes no visuals.
        /// </summary>
        [SerializeField] private Transition m_Transition = Transition.ColorTint;
        [SerializeField] private Graphic m_TargetGraphic;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Transition transition { get { return m_Transition; } set { m_Transition = value; } }
        public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }

        /// <summary>True while a pointer holds it down.</summary>
        protected bool isPointerDown { get; private set; }
        protected bool isPointerInside { get; private set; }

        /// <summary>
        /// Only the flag counts in this stub, whereas Unity also returns false when an enclosing
        /// CanvasGroup disallows interaction.
        /// </summary>
        public virtual bool IsInteractable() { return m_Interactable; }

        /// <summary>
        /// Unity also selects the object through the EventSystem on a press when it is interactable
        /// and navigable; this stub only records the press.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            isPointerDown = true;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            isPointerDown = false;
        }

        public virtual void OnPointerEnter(PointerEventData eventData) { isPointerInside = true; }
        public virtual void OnPointerExit(PointerEventData eventData) { isPointerInside = false; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { if (m_OnClick == null) m_OnClick = new ButtonClickedEvent(); return m_OnClick; }
            set { m_OnClick = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] private ToggleGroup m_Group;
        [SerializeField] private bool m_IsOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.Unregister(this);
                m_Group = value;
                if (m_Group != null)
                {
                    m_Group.Register(this);
                    if (m_IsOn) m_Group.NotifyToggleOn(this);
                }
            }
        }

        /// <summary>Setting it fires onValueChanged when it changes; turning one on switches the others of its group off.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value); }
        }

        private void Set(bool value)
        {
            if (m_IsOn == value) return;
            if (!value && m_Group != null && !m_Group.allowSwitchOff && !m_Group.AnyOtherOn(this)) return;
            m_IsOn = value;
            if (value && m_Group != null) m_Group.NotifyToggleOn(this);
            if (onValueChanged == null) onValueChanged = new ToggleEvent();
            onValueChanged.Invoke(m_IsOn);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }

        protected override void OnDestroy()
        {
            if (m_Group != null) m_Group.Unregister(this);
            base.OnDestroy();
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] private bool m_AllowSwitchOff;
        private readonly List<Toggle> toggles = new List<Toggle>();

        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

        internal void Register(Toggle t) { if (!toggles.Contains(t)) toggles.Add(t); }
        internal void Unregister(Toggle t) { toggles.Remove(t); }

        internal bool AnyOtherOn(Toggle except)
        {
            foreach (var t in toggles) if (t != null && t != except && t.isOn) return true;
            return false;
        }

        internal void NotifyToggleOn(Toggle on)
        {
            foreach (var t in toggles.ToArray())
            {
                if (t == null || ReferenceEquals(t, on) || !t.isOn) continue;
                t.isOn = false;
            }
        }
    }

    public class Slider : Selectable, IDragHandler
    {
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private bool m_WholeNumbers;
        [SerializeField] private float m_Value;
        /// <summary>
        /// The handle and fill are only read to find the drag area: unlike Unity, this stub never
        /// moves or resizes them when the value changes.
        /// </summary>
        [SerializeField] private RectTransform m_HandleRect;
        [SerializeField] private RectTransform m_FillRect;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue { get { return m_MinValue; } set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); } }
        public bool wholeNumbers { get { return m_WholeNumbers; } set { if (m_WholeNumbers == value) return; m_WholeNumbers = value; Set(m_Value); } }
        public RectTransform handleRect { get { return m_HandleRect; } set { m_HandleRect = value; } }
        public RectTransform fillRect { get { return m_FillRect; } set { m_FillRect = value; } }

        public SliderEvent onValueChanged
        {
            get { if (m_OnValueChanged == null) m_OnValueChanged = new SliderEvent(); return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>Clamped to minValue..maxValue (rounded with wholeNumbers); onValueChanged fires only on a change.</summary>
        public virtual float value
        {
            get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value); }
        }

        public float normalizedValue
        {
            get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0 : Mathf.InverseLerp(m_MinValue, m_MaxValue, value); }
            set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
        }

        /// <summary>A press or a drag takes the value from the pointer's place along the handle's area (or
        /// the fill's, or the slider's own rect), left to right.</summary>
        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            UpdateDrag(eventData);
        }

        public virtual void OnDrag(PointerEventData eventData) { UpdateDrag(eventData); }

        private void UpdateDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            var area = (m_HandleRect != null ? m_HandleRect.parent : m_FillRect != null ? m_FillRect.parent : transform) as RectTransform;
            var r = area.rect;
            Vector2 local = area.InverseTransformPoint(new Vector3(eventData.position.x, eventData.position.y, 0));
            if (r.width > 0) normalizedValue = Mathf.Clamp01((local.x - r.xMin) / r.width);
        }

        private void Set(float input)
        {
            float lo = Mathf.Min(m_MinValue, m_MaxValue), hi = Mathf.Max(m_MinValue, m_MaxValue);
            float v = Mathf.Clamp(input, lo, hi);
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            onValueChanged.Invoke(v);
        }
    }

    /// <summary>
    /// An empty body in this stub, while Unity's Scrollbar has a value, a size and an
    /// onValueChanged event.
    /// </summary>
    public class Scrollbar : Selectable
    {
    }

    public class InputField : Selectable
    {
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] private Text m_TextComponent;
        [SerializeField] private Graphic m_Placeholder;
        [SerializeField] private string m_Text = "";
        [SerializeField] private LineType m_LineType = LineType.SingleLine;
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; ShowText(); } }
        public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; ShowText(); } }
        public LineType lineType { get { return m_LineType; } set { m_LineType = value; } }

        public OnChangeEvent onValueChanged
        {
            get { if (m_OnValueChanged == null) m_OnValueChanged = new OnChangeEvent(); return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { if (m_OnEndEdit == null) m_OnEndEdit = new SubmitEvent(); return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        /// <summary>The field's text; the label shows it and onValueChanged fires when it changes.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                var v = value ?? "";
                if (m_LineType == LineType.SingleLine) v = v.Replace("\r", "").Replace("\n", "");
                if (m_Text == v) return;
                m_Text = v;
                ShowText();
                onValueChanged.Invoke(m_Text);
            }
        }

        private void ShowText()
        {
            if (m_TextComponent != null) m_TextComponent.text = m_Text;
            if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
        }

        /// <summary>What a user's typing does (the host's `type`): the new text, then the end of editing.</summary>
        internal void TypeIn(string s)
        {
            text = s;
            onEndEdit.Invoke(m_Text);
        }
    }
}
