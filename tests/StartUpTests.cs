/*
 * Checks the state of the freshly built scene: music and sound are on, the loaded items are
 * persistent and sit in their category, the music and sound toggles set category volumes, and a
 * bundle delivered a second time does not add its items to a category twice.
 */
namespace Tests
{
    using Audio;
    using Bundles;
    using UnityEngine;
    using Xunit;

    public class StartUpTests : SceneFixture
    {
        [Fact]
        public void StartFindsTheCategoriesAndLoadsResourcesAudio()
        {
            Assert.True(manager.GetMusicState());
            Assert.True(manager.GetSoundState());
            Assert.True(Click.persistent);
            Assert.Same(AudioManager.GetCategory("SFX"), Click.AudioCategory);

            // Turning both off sets all four categories to zero, and turning music back on
            // restores only Music to 1.
            manager.ToggleMusic();
            manager.ToggleSound();
            foreach (string name in new[] { "Music", "SFX", "UI-SFX", "VoiceOvers" })
            {
                Assert.Equal(0, AudioManager.GetCategory(name).Volume);
            }
            manager.ToggleMusic();
            Assert.Equal(1, AudioManager.GetCategory("Music").Volume);
        }

        [Fact]
        public void BundleItemsJoinTheirCategoryOnce()
        {
            AudioItem jingle = AudioManager.GetAudioItem("Jingle");
            Assert.True(jingle.persistent);
            Assert.Same(AudioManager.GetCategory("SFX"), jingle.AudioCategory);
            Assert.NotNull(AudioManager.Play(jingle));

            // Delivers the same item again in a downloaded bundle; SFX must then still hold two
            // items, not three.
            AssetBundleDatabase.BundlesDownloaded(new System.Collections.Generic.Dictionary<AssetBundleDescriptor, AssetBundle>
            {
                { new AssetBundleDescriptor("sfx", AssetBundleType.Audios), new AssetBundle(jingle) }
            });
            Assert.Equal(2, AudioManager.GetCategory("SFX").AudioItems.Count);
        }
    }
}
