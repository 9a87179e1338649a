// Stand-in for the Unity engine's AudioListener: not Unity; it has no members.
namespace UnityEngine
{
    /// <summary>
    /// Where the scene is heard from.
    /// </summary>
    public class AudioListener : Component
    {
    }
}
