// Stand-in for the Unity engine's Camera: not Unity and no renderer, only what the project calls.
namespace UnityEngine
{
    /// <summary>
    /// A camera of the scene.
    /// </summary>
    public class Camera : Component
    {
        /// <summary>
        /// The first active camera.
        /// </summary>
        public static Camera main
        {
            get { return FindObjectOfType<Camera>(); }
        }
    }
}
