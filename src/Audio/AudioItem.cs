namespace Audio
{
    using System;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// A sound of the game: its sub items and how they are picked and played.
    /// </summary>
    public class AudioItem : ScriptableObject
    {
        /// <summary>
        /// The name of the category that the item joins when it is loaded.
        /// </summary>
        public string categoryName;

        public AudioSubItem[] subItems;

        public AudioPickSubItemMode pickMode;

        public AudioLoopMode loopMode;

        public float volume = 1;

        public float delay;

        /// <summary>
        /// The least time in seconds between two plays of the item.
        /// </summary>
        public float minTimeBetweenPlay;

        /// <summary>
        /// The most instances playing at once; 0 or less for no cap.
        /// </summary>
        public int maxInstanceCount;

        /// <summary>
        /// When false, the item's objects are not pooled and are kept across scene loads.
        /// </summary>
        public bool destroyOnLoad = true;

        public bool overrideSourceSettings;

        public float sourceMinDistance;

        public float sourceMaxDistance;

        [NonSerialized]
        public double lastPlayedTime;

        [NonSerialized]
        public int lastChosen = -1;

        /// <summary>
        /// Loaded from Resources or a bundle: never removed.
        /// </summary>
        [NonSerialized]
        public bool persistent;

        private bool loaded;

        /// <summary>
        /// The category the item is in.
        /// </summary>
        public AudioCategory AudioCategory { get; set; }

        /// <summary>
        /// The sum of the sub items' non-negative probabilities.
        /// </summary>
        public float TotalProbability
        {
            get { return subItems.Where(s => s.probability >= 0).Sum(s => s.probability); }
        }

        /// <summary>
        /// Run on an item loaded from Resources or a bundle: it joins the category it names, once.
        /// </summary>
        public void OnLoad()
        {
            if (loaded)
            {
                return;
            }
            loaded = true;
            AudioManager.AddToCategory(AudioManager.GetCategory(categoryName), this);
        }
    }
}
