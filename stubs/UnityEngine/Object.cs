// Stand-in for the Unity engine's UnityEngine.Object: not Unity, only what the project calls.
namespace UnityEngine
{
    using System.Linq;

    /// <summary>
    /// Base of everything the engine holds; a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        private string objectName;

        internal bool destroyed;

        /// <summary>
        /// The object's name.
        /// </summary>
        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Destroys the object at the end of the frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            Engine.pendingDestroy.Add(o);
        }

        /// <summary>
        /// An active copy of a GameObject in the scene, with a copy of each component.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(false);
            copy.transform.position = position;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                (clone as MonoBehaviour)?.ResetLifecycle();
                copy.components.Add(clone);
            }
            copy.SetActive(true);
            return copy;
        }

        /// <summary>
        /// Keeps the object across scene loads; the stand-in loads no scenes.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
        }

        /// <summary>
        /// The first component of type T on an active object in the scene.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o && o.activeInHierarchy)
                .SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }
}
