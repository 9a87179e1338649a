// Stand-in for the Unity engine's AudioClip: not Unity; a clip has a length and no samples.
namespace UnityEngine
{
    /// <summary>
    /// A sound asset.
    /// </summary>
    public class AudioClip : Object
    {
        /// <summary>
        /// Its length in seconds.
        /// </summary>
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }
}
