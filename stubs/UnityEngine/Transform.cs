// Stand-in for the Unity engine's Transform: not Unity, only what the project calls. No rotation.
namespace UnityEngine
{
    using System.Collections.Generic;

    /// <summary>
    /// The position of a GameObject and its place among its parent's children.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        private Transform parentTransform;

        public Vector3 position;

        public Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
