// Stand-in for the Unity engine's ScriptableObject: not Unity, only what the project calls.
namespace UnityEngine
{
    /// <summary>
    /// A data asset.
    /// </summary>
    public class ScriptableObject : Object
    {
    }
}
