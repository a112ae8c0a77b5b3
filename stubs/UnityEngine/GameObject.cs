// Stand-in for UnityEngine.GameObject (the Unity engine can't run here): components, activation
// and the transform hierarchy; lifecycle messages go through Host.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        bool active = true;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Host.Register(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Becoming active in the hierarchy sends Awake (the first time) and OnEnable to the
        /// behaviours below; becoming inactive stops their coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
            {
                Host.Activate(this);
            }
            else if (wasActive && !activeInHierarchy)
            {
                Host.Deactivate();
            }
        }

        /// <summary>
        /// A component added at run time gets Awake and OnEnable at once when its object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Host.Added(behaviour, true);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.active = active;
            copy.transform.position = transform.position;
            copy.transform.SetParent(parent);
            foreach (Component component in components)
            {
                if (!(component is Transform))
                {
                    Component copied = component.Copy();
                    copied.gameObject = copy;
                    copy.components.Add(copied);
                    if (copied is MonoBehaviour behaviour)
                    {
                        behaviour.awoken = false;
                        behaviour.enabledNow = false;
                        behaviour.started = false;
                        Host.Added(behaviour, false);
                    }
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }
}
