// Stand-in for the Unity engine's GameObject: not Unity, only what the project calls.
namespace UnityEngine
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// An object of the scene holding components. An inactive one stands for a prefab.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                behaviour.Enable();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Activates or deactivates the object: Awake and OnEnable, or OnDisable, on its behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            active = value;
            if (wasActive != activeInHierarchy)
            {
                SetBehavioursEnabled(value);
            }
        }

        internal void SetBehavioursEnabled(bool value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (value)
                {
                    behaviour.Enable();
                }
                else
                {
                    behaviour.Call("OnDisable");
                }
            }
            foreach (Transform child in transform.children.Where(c => c.gameObject.activeSelf).ToArray())
            {
                child.gameObject.SetBehavioursEnabled(value);
            }
        }

        /// <summary>
        /// Calls the method of that name, with that value, on each behaviour that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo method = MonoBehaviour.Find(behaviour.GetType(), methodName, value.GetType());
                method?.Invoke(behaviour, new[] { value });
            }
        }
    }
}
