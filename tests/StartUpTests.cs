namespace Tests
{
    using Audio;
    using Xunit;

    public class StartUpTests : SceneFixture
    {
        [Fact]
        public void StartFindsTheCategoriesAndLoadsResourcesAudio()
        {
            Assert.True(manager.GetMusicState());
            Assert.True(manager.GetSoundState());
            AudioItem click = AudioManager.GetAudioItem("Click");
            Assert.True(click.persistent);
            Assert.Same(AudioManager.GetCategory("SFX"), click.AudioCategory);

            manager.ToggleMusic();
            manager.ToggleSound();
            foreach (string name in new[] { "Music", "SFX", "UI-SFX", "VoiceOvers" })
            {
                Assert.Equal(0, AudioManager.GetCategory(name).Volume);
            }
        }
    }
}
