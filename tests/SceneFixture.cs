[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    using System.Linq;
    using System.Reflection;
    using Audio;
    using Bundles;
    using Example;
    using UnityEngine;

    /// <summary>
    /// Builds the start's scene anew for each test, as a fresh run of the game would: the
    /// manager keeps its state in static fields, so the last run's is dropped first.
    /// </summary>
    public abstract class SceneFixture
    {
        protected readonly AudioManager manager;

        protected SceneFixture()
        {
            Engine.Reset();
            SetStatic(typeof(Preference), "OnProfileLoaded", null);
            SetStatic(typeof(AssetBundleDatabase), "OnUpdated", null);
            SetStatic(typeof(AudioManager), "playlistPlayed", null);
            manager = ExampleScene.Build();
        }

        protected static AudioItem Click
        {
            get { return AudioManager.GetAudioItem("Click"); }
        }

        protected static AudioItem Theme
        {
            get { return AudioManager.GetAudioItem("Theme"); }
        }

        protected static void Step(float seconds, int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Step(seconds);
            }
        }

        /// <summary>
        /// A persistent SFX item named after its first clip, with one-second clips of those names.
        /// </summary>
        protected static AudioItem AddItem(AudioPickSubItemMode pickMode, params string[] clips)
        {
            AudioItem item = ExampleScene.Item(clips[0], "SFX", 1);
            item.subItems = clips.Select(c => ExampleScene.Item(c, "SFX", 1).subItems[0]).ToArray();
            item.pickMode = pickMode;
            item.persistent = true;
            item.OnLoad();
            return AudioManager.GetAudioItem(item.name);
        }

        private static void SetStatic(System.Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }
    }
}
