// Stand-in for UnityEngine.UI (Unity engine): the UI components the game touches, keeping their state;
// a slider tells its listeners when its value changes.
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

	public class Slider : Behaviour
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
	}

	public class Button : Behaviour
	{
		public bool interactable { get; set; } = true;
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
}
