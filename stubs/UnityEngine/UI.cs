// Stand-in for the engine's UI: UnityEvent, the UnityEngine.UI components (Button, Text, Image,
// Toggle) and TextMesh Pro's TextMeshProUGUI, holding the values the game sets. Nothing is drawn;
// the host reads the values. A Toggle's onValueChanged fires when isOn changes.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action _call)
        {
            listeners.Add(_call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (Action listener in listeners.ToArray())
            {
                listener();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<Action<T0>> listeners = new List<Action<T0>>();

        public void AddListener(Action<T0> _call)
        {
            listeners.Add(_call);
        }

        public void Invoke(T0 _argument)
        {
            foreach (Action<T0> listener in listeners.ToArray())
            {
                listener(_argument);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        private bool value = true;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        public bool isOn
        {
            get { return value; }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
        public int fontSize = 14;
        public Color color = Color.black;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1f;
        public Sprite sprite;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text = string.Empty;
        public float fontSize = 36f;
        public Color color = Color.white;
    }
}
