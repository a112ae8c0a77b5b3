// Stand-in for UnityEngine.UI and UnityEngine.Events (the Unity engine can't run here): what the
// scripts read and write on Text, Image, Button, Toggle and InputField; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners)
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners)
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Image : Component
    {
        float fill = 1f;

        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);

        /// <summary>
        /// Kept within 0 to 1, as in Unity.
        /// </summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = value < 0f ? 0f : value > 1f ? 1f : value; }
        }

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();

        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }

    public class Toggle : Component
    {
        /// <summary>
        /// Setting isOn here only changes the field; Unity's Toggle also raises an onValueChanged
        /// event, which this stub does not have.
        /// </summary>
        public bool isOn;
    }

    public class InputField : Component
    {
        public string text = "";
    }
}
