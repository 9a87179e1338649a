namespace Audio
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// On the manager's object: the item that each tag plays.
    /// </summary>
    public class AudioContainer : MonoBehaviour
    {
        private readonly Dictionary<AudioTag, AudioContainerEntry> allAudio = new Dictionary<AudioTag, AudioContainerEntry>();

        public Dictionary<AudioTag, AudioContainerEntry> AllAudio
        {
            get { return allAudio; }
        }
    }
}
