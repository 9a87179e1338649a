namespace Audio
{
    using UnityEngine;

    /// <summary>
    /// Names a sound of the AudioContainer.
    /// </summary>
    public class AudioTag : ScriptableObject
    {
    }
}
