namespace Audio
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// A group of items that share a volume and an AudioObject prefab.
    /// </summary>
    [Serializable]
    public class AudioCategory
    {
        public string name;

        /// <summary>
        /// The prefab for the category's objects; the manager's when none.
        /// </summary>
        public GameObject audioObjectPrefab;

        [SerializeField]
        private float volume = 1;

        private List<AudioItem> audioItems = new List<AudioItem>();

        /// <summary>
        /// The category's volume. Setting it reapplies the volume of the category's objects.
        /// </summary>
        public float Volume
        {
            get { return volume; }
            set
            {
                volume = value;
                foreach (AudioObject audioObject in AudioManager.GetAudioObjectsInCategory(this))
                {
                    audioObject.ApplyVolume();
                }
            }
        }

        /// <summary>
        /// The volume that the category was designed with.
        /// </summary>
        public float InitialVolume { get; set; }

        /// <summary>
        /// The volume applied to the category's objects; there are no parent categories.
        /// </summary>
        public float VolumeTotal
        {
            get { return Volume; }
        }

        public List<AudioItem> AudioItems
        {
            get { return audioItems; }
        }

        /// <summary>
        /// Gives each item its category and each sub item its item.
        /// </summary>
        public void AnalyseAudioItems()
        {
            foreach (AudioItem item in audioItems)
            {
                item.AudioCategory = this;
                foreach (AudioSubItem subItem in item.subItems ?? new AudioSubItem[0])
                {
                    subItem.item = item;
                }
            }
        }

        public int GetIndexOf(AudioItem item)
        {
            return audioItems.IndexOf(item);
        }
    }
}
