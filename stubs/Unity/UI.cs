// A plain stand-in for the Unity engine's UI and TextMeshPro packages: controls fire their
// onValueChanged whenever their value changes, also when code sets it.
namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        private Action<T> _calls;

        public void AddListener(Action<T> call) => _calls += call;

        public void Invoke(T arg) => _calls?.Invoke(arg);

        // Stores a control's new value and fires when it differs.
        internal void Set(ref T field, T value)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                Invoke(value);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Slider : Behaviour
    {
        public readonly UnityEvent<float> onValueChanged = new();
        private float _value;

        public float value
        {
            get => _value;
            set => onValueChanged.Set(ref _value, value);
        }
    }

    public class Toggle : Behaviour
    {
        public readonly UnityEvent<bool> onValueChanged = new();
        private bool _isOn;

        public bool isOn
        {
            get => _isOn;
            set => onValueChanged.Set(ref _isOn, value);
        }
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.Events;

    public class TMP_Dropdown : Behaviour
    {
        public readonly UnityEvent<int> onValueChanged = new();
        // The option labels.
        public readonly List<string> options = new();
        private int _value;

        // Clamped into the options, as the real one does.
        public int value
        {
            get => _value;
            set => onValueChanged.Set(ref _value, Math.Max(0, Math.Min(value, options.Count - 1)));
        }

        public void ClearOptions()
        {
            options.Clear();
            _value = 0;
        }

        public void AddOptions(List<string> options) => this.options.AddRange(options);

        public void RefreshShownValue()
        {
        }
    }

    public class TextMeshProUGUI : Behaviour
    {
        public string text;
    }
}
