namespace Audio
{
    using System;
    using UnityEngine;

    /// <summary>
    /// One of the sounds an item can play, with its own settings.
    /// </summary>
    [Serializable]
    public class AudioSubItem
    {
        public AudioSubItemType subItemType;

        public AudioClip clip;

        /// <summary>
        /// The item that a sub item of type Item plays.
        /// </summary>
        public AudioItem audioItem;

        public float volume = 1;

        /// <summary>
        /// The weight of the sub item in the random pick modes.
        /// </summary>
        public float probability = 1;

        public float randomVolume;

        /// <summary>
        /// The pitch shift in semitones.
        /// </summary>
        public float pitchShift;

        public float randomPitch;

        public float pan2D;

        public float spatialBlend;

        public float delay;

        public float randomDelay;

        public float fadeIn;

        public float clipStartTime;

        public float clipStopTime;

        public bool randomStartPosition;

        /// <summary>
        /// The item that the sub item belongs to.
        /// </summary>
        [NonSerialized]
        public AudioItem item;

        /// <summary>
        /// The clip to play; no language setting exists, so it is the clip.
        /// </summary>
        public AudioClip localisedClip
        {
            get { return clip; }
        }
    }
}
