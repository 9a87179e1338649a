/*
 * Checks music playback through AudioManager: playing by tag, cross-fading from the old track,
 * custom music, an intro followed by the main track, pausing, disabling and stopping, and resuming
 * after focus returns. Simulated time moves on only through Step, so the fade volumes can be
 * checked at exact points.
 */
namespace Tests
{
    using System.Linq;
    using Audio;
    using UnityEngine;
    using Xunit;

    public class MusicTests : SceneFixture
    {
        [Fact]
        public void PlayByTag()
        {
            // Keys the container's tags by name so each item's tag can be looked up.
            var tags = manager.GetComponent<AudioContainer>().AllAudio.Keys.ToDictionary(t => t.name);
            Assert.Equal("click", AudioManager.Play(tags["Click"]).SubItem.clip.name);
            AudioObject music = AudioManager.Play(tags["Theme"], true);
            Assert.Same(music, AudioManager.GetCurrentMusic());
            // Asking again for the music already playing returns null and keeps the current
            // object.
            Assert.Null(AudioManager.Play(tags["Theme"], true));
            Assert.Same(music, AudioManager.GetCurrentMusic());
            Assert.True(music.IsPlaying);
            // A tag that no item carries yields null.
            Assert.Null(AudioManager.Play(new AudioTag()));
        }

        [Fact]
        public void PlayMusicCrossFadesFromTheOldTrack()
        {
            manager.musicCrossFadeTime = 1;
            AudioObject first = AudioManager.PlayMusic(Theme);
            Assert.Equal(1, first.audio.volume);
            // With a fade of 1 s, after 0.5 s the old track has gone from 1 to 0.5 and the new one
            // is halfway to its 0.5 target, so 0.25; after the full second the old one has
            // stopped.
            AudioObject second = AudioManager.PlayMusic(Click, 0.5f, 0);
            Assert.True(first.IsFadingOut);
            Assert.Equal(0, second.audio.volume);
            Step(0.5f);
            Assert.Equal(0.5f, first.audio.volume, 4);
            Assert.Equal(0.25f, second.audio.volume, 4);
            Step(0.5f);
            Assert.False(first.IsPlaying);
            Assert.Same(second, AudioManager.GetCurrentMusic());
        }

        [Fact]
        public void PlayMusicCustomPlaysKnownItemsWithTheSharedFadeAndFullVolume()
        {
            // An item the manager does not hold returns null.
            Assert.Null(AudioManager.PlayMusicCustom(Example.ExampleScene.Item("Stray", "Music", 1)));
            manager.musicCrossFadeTime = 1;
            // With global volume 0.5 the music starts at 0 and reaches 0.5 once the one-second
            // fade is over.
            AudioManager.SetGlobalVolume(0.5f);
            AudioObject music = AudioManager.PlayMusicCustom(Theme);
            Assert.Equal(0, music.audio.volume);
            Step(0.5f, 2);
            Assert.Equal(0.5f, music.audio.volume, 4);
        }

        [Fact]
        public void PlayMusicWithIntroThenTheMainMusic()
        {
            Click.loopMode = AudioLoopMode.LoopSubItem;
            Assert.Equal("click", AudioManager.PlayMusicWithIntro(Click, Theme).SubItem.clip.name);
            Step(0.5f, 4);
            Assert.Equal("theme", AudioManager.GetCurrentMusic().SubItem.clip.name);
        }

        [Fact]
        public void StopPauseAndDisableMusic()
        {
            AudioObject music = AudioManager.PlayMusic(Theme);
            Assert.True(AudioManager.PauseMusic());
            Assert.True(AudioManager.IsMusicPaused());
            Assert.True(AudioManager.UnpauseMusic());
            Assert.False(AudioManager.IsMusicPaused());

            // While music is disabled the track stays paused, UnpauseMusic fails and PlayMusic
            // returns null.
            AudioManager.EnableMusic(false);
            Assert.True(music.IsPaused);
            Assert.False(AudioManager.UnpauseMusic());
            Assert.Null(AudioManager.PlayMusic(Click));
            AudioManager.EnableMusic(true);
            Assert.False(music.IsPaused);

            // A fading stop clears the current music at once while the old object fades out, so a
            // second call finds nothing to stop.
            Assert.True(AudioManager.StopMusic(1));
            Assert.True(music.IsFadingOut);
            Assert.Null(AudioManager.GetCurrentMusic());
            Assert.False(AudioManager.StopMusic());
        }

        [Fact]
        public void RegainedFocusRestartsTheMusicWhereItWas()
        {
            AudioManager.PlayMusic(Theme);
            Step(0.5f, 4);
            // The message reaches OnApplicationFocus by reflection with a bool argument; the
            // current music is dropped and, one frame later, replaced by music at 2 seconds, where
            // the track had reached.
            manager.gameObject.SendMessage("OnApplicationFocus", true);
            Assert.Null(AudioManager.GetCurrentMusic());
            Step(0.1f);
            Assert.Equal(2, AudioManager.GetCurrentMusic().AudioTime, 3);
        }
    }
}
