// Stand-in for UnityEngine.UI (Unity engine): widgets keep their values; Slider and Toggle fire
// onValueChanged when their value changes. A click is the host calling the handler the scene wires.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material = new Material();
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// Changing minValue or maxValue does not re-clamp the current value here, unlike Unity's
        /// Slider, whose setters clamp it again.
        /// </summary>
        public float minValue;
        public float maxValue = 1f;
        private float current;

        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool on = true;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (value == on) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
