// Stand-in for Unity's UI controls (Selectable, Button, Toggle, Slider, InputField).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Graphic targetGraphic { set { m_TargetGraphic = value; } }

		/// <summary>
		/// Only the control's own flag counts, unlike Unity, which also checks the interactable
		/// setting of parent canvas groups.
		/// </summary>
		public virtual bool IsInteractable () { return m_Interactable; }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[System.Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent ();

		public ButtonClickedEvent onClick => m_OnClick;

		public virtual void OnPointerClick (PointerEventData eventData)
		{
			if (IsActive () && IsInteractable ())
				m_OnClick.Invoke ();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[System.Serializable] public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] bool m_IsOn;

		public ToggleEvent onValueChanged = new ToggleEvent ();

		public bool isOn {
			get { return m_IsOn; }
			set {
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				onValueChanged.Invoke (value);
			}
		}

		public virtual void OnPointerClick (PointerEventData eventData)
		{
			if (IsActive () && IsInteractable ())
				isOn = !isOn;
		}
	}

	// Horizontal, left to right over its own rect: a press or drag sets the value from the pointer.
	public class Slider : Selectable, IPointerDownHandler, IDragHandler
	{
		[System.Serializable] public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue, m_MaxValue = 1, m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent ();

		public SliderEvent onValueChanged => m_OnValueChanged;
		public float minValue { set { m_MinValue = value; Set (m_Value); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set (m_Value); } }
		public virtual float value { get { return m_Value; } set { Set (value); } }

		void Set (float input)
		{
			float v = Mathf.Clamp (input, m_MinValue, m_MaxValue);
			if (m_Value == v)
				return;
			m_Value = v;
			m_OnValueChanged.Invoke (v);
		}

		public virtual void OnPointerDown (PointerEventData eventData) { OnDrag (eventData); }

		public virtual void OnDrag (PointerEventData eventData)
		{
			if (!IsActive () || !IsInteractable ())
				return;
			// The width comes from sizeDelta and the left edge lies half of it left of the
			// position, as for a centred pivot; Unity maps the pointer over the handle's slide
			// area instead.
			float w = rectTransform.sizeDelta.x * transform.lossyScale.x;
			float left = transform.position.x - w / 2;
			if (w > 0)
				value = Mathf.Lerp (m_MinValue, m_MaxValue, (eventData.position.x - left) / w);
		}

		RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class InputField : Selectable
	{
		[SerializeField] string m_Text = "";

		public string text => m_Text;
	}
}
