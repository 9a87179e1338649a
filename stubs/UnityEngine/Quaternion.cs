// Stand-in for the Unity engine's Quaternion: not Unity; no rotation is modelled.
namespace UnityEngine
{
    /// <summary>
    /// A rotation; only the identity is used.
    /// </summary>
    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }
}
