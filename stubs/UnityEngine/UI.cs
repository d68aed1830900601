// Stand-in for UnityEngine.UI (Unity engine): the UI components the game touches, keeping their state;
// a slider tells its listeners when its value changes. Buttons and sliders take the mouse as the event
// system would: a button clicks on release over it, a slider follows the held button across it.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	/// <summary>
	/// A part the mouse operates. Its rect reaches size (world units) right and down from its position.
	/// </summary>
	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
		public Vector2 size = new Vector2(200f, 40f);

		/// <summary>
		/// How far across the rect the mouse is (0 to 1), or -1 when it is outside or the part is off.
		/// </summary>
		protected float MouseAcross()
		{
			Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector3 p = transform.position;
			if (!interactable || mouse.x < p.x || mouse.x > p.x + size.x || mouse.y > p.y || mouse.y < p.y - size.y)
				return -1f;
			return (mouse.x - p.x) / size.x;
		}
	}

	public class Slider : Selectable
	{
		float _value;
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;
		public float value
		{
			get => _value;
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (v == _value) return;
				_value = v;
				onValueChanged.Invoke(v);
			}
		}
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		void Update()
		{
			float across = Input.GetMouseButton(0) ? MouseAcross() : -1f;
			if (across >= 0f)
				value = minValue + across * (maxValue - minValue);
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		void Update()
		{
			if (Input.GetMouseButtonUp(0) && MouseAcross() >= 0f)
				onClick.Invoke();
		}
	}
}
