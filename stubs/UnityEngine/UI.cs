/*
 * Stand-in for UnityEngine.UI: Image, Button, Slider (0..1) and Toggle, with their events. All
 * listeners are runtime ones: the host wires buttons in code, as the editor would.
 */
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        private float _value;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        public float value
        {
            get { return _value; }
            set
            {
                // This stub always clamps to 0..1. Unity's Slider clamps to its
                // minValue..maxValue, which the stub does not have.
                var clamped = value < 0f ? 0f : value > 1f ? 1f : value;
                if (clamped == _value)
                {
                    return;
                }
                _value = clamped;
                onValueChanged.Invoke(_value);
            }
        }
    }

    public class Toggle : MonoBehaviour
    {
        private bool _isOn;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (value == _isOn)
                {
                    return;
                }
                _isOn = value;
                onValueChanged.Invoke(_isOn);
            }
        }
    }
}
