// Stand-in for the Unity engine's AudioMixer: not Unity; it keeps its parameters' values.
namespace UnityEngine.Audio
{
    using System.Collections.Generic;

    /// <summary>
    /// Mixes the game's audio through named parameters.
    /// </summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return parameters.TryGetValue(name, out value);
        }
    }
}
