namespace Example
{
    using System.Collections.Generic;
    using Audio;
    using Bundles;
    using UnityEngine;
    using UnityEngine.Audio;

    /// <summary>
    /// The host's part: the scene that Unity would load, and the assets it would find.
    /// </summary>
    public static class ExampleScene
    {
        /// <summary>
        /// Builds and activates the scene, with the items "Theme" (Music) and "Click" (SFX) under
        /// Resources "Audio/" and the tags "Theme" and "Click" for them; runs its first frame,
        /// loads the profile "Player" and hands the database an audio bundle with "Jingle" (SFX).
        /// </summary>
        public static AudioManager Build()
        {
            new GameObject("Universe").AddComponent<Universe>();
            GameObject camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>();
            camera.AddComponent<AudioListener>();

            GameObject prefab = new GameObject("AudioObject");
            prefab.SetActive(false);
            prefab.AddComponent<AudioSource>();
            prefab.AddComponent<AudioObject>();
            prefab.AddComponent<PoolableObject>();

            GameObject managerObject = new GameObject("AudioManager");
            managerObject.SetActive(false);
            AudioManager manager = managerObject.AddComponent<AudioManager>();
            AudioContainer container = managerObject.AddComponent<AudioContainer>();
            manager.mainMixer = new AudioMixer();
            manager.audioObjectPrefab = prefab;
            manager.audioCategories = new[]
            {
                new AudioCategory { name = "Music" },
                new AudioCategory { name = "SFX" },
                new AudioCategory { name = "UI-SFX" },
                new AudioCategory { name = "VoiceOvers" }
            };

            foreach (AudioItem item in new[] { Item("Theme", "Music", 30), Item("Click", "SFX", 1.5f) })
            {
                Resources.Put("Audio/" + item.name, item);
                container.AllAudio[new AudioTag { name = item.name }] = new AudioContainerEntry { Object = item };
            }
            managerObject.SetActive(true);
            Engine.Step(0);

            Preference.LoadProfile("Player");
            AssetBundleDatabase.BundlesDownloaded(new Dictionary<AssetBundleDescriptor, AssetBundle>
            {
                { new AssetBundleDescriptor("sfx", AssetBundleType.Audios), new AssetBundle(Item("Jingle", "SFX", 2)) }
            });
            return manager;
        }

        /// <summary>
        /// An item of that category with one clip of that length.
        /// </summary>
        public static AudioItem Item(string name, string categoryName, float length)
        {
            AudioClip clip = AudioClip.Create(name.ToLower(), (int)(length * 44100), 2, 44100, false);
            return new AudioItem
            {
                name = name,
                categoryName = categoryName,
                subItems = new[] { new AudioSubItem { clip = clip } }
            };
        }
    }
}
