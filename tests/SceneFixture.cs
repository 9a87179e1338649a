[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    using System.Reflection;
    using Audio;
    using Bundles;
    using Example;
    using UnityEngine;
    using Xunit;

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

        private static void SetStatic(System.Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }
    }
}
