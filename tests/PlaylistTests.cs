/*
 * Checks the music playlist: building and enqueueing, moving forward and back, moving on when a
 * track ends, ending or wrapping at either end depending on loopPlaylist, and shuffle. Current
 * reads the name of the item now playing as music and assumes some music is playing.
 */
namespace Tests
{
    using System.Linq;
    using Audio;
    using UnityEngine;
    using Xunit;

    public class PlaylistTests : SceneFixture
    {
        private static string Current
        {
            get { return AudioManager.GetCurrentMusic().AudioItem.name; }
        }

        [Fact]
        public void PlaylistPlaysInOrderAndMovesOnWhenATrackEnds()
        {
            Click.loopMode = AudioLoopMode.LoopSubItem;
            AudioManager.SetMusicPlaylist(new[] { Click, AudioManager.GetAudioItem("Jingle") });
            // EnqueueMusic returns the playlist length after adding.
            Assert.Equal(3, AudioManager.EnqueueMusic(Theme));
            Assert.Equal(new[] { "Click", "Jingle", "Theme" }, AudioManager.GetMusicPlaylist());

            AudioManager.PlayMusicPlaylist();
            Assert.Equal("Click", Current);
            Assert.True(AudioManager.IsPlaylistPlaying());
            Assert.NotNull(AudioManager.PlayNextMusicOnPlaylist());
            Assert.Equal("Jingle", Current);
            AudioManager.PlayPreviousMusicOnPlaylist();
            Assert.Equal("Click", Current);

            // Even with Click set to loop its sub-item, the playlist moves to Jingle after 1.5 s.
            Step(0.5f, 3);
            AudioObject next = AudioManager.GetCurrentMusic();
            Assert.Equal("Jingle", next.AudioItem.name);
            Step(0.5f);
            // The next track is current but silent for half a second and playing after a full
            // second.
            Assert.False(next.audio.isPlaying);
            Step(0.5f);
            Assert.True(next.audio.isPlaying);

            AudioManager.PlayNextMusicOnPlaylist();
            // Without looping, moving past the last track returns null, and so does moving back
            // from the first.
            Assert.Null(AudioManager.PlayNextMusicOnPlaylist());
            AudioManager.PlayMusicPlaylist();
            Assert.Null(AudioManager.PlayPreviousMusicOnPlaylist());
            manager.loopPlaylist = true;
            AudioManager.PlayMusicPlaylist();
            // With loopPlaylist on, going back from the first track wraps to Theme and going
            // forward from Theme wraps to Click.
            AudioManager.PlayPreviousMusicOnPlaylist();
            Assert.Equal("Theme", Current);
            AudioManager.PlayNextMusicOnPlaylist();
            Assert.Equal("Click", Current);
        }

        [Fact]
        public void PlaylistEndsWithoutLoop()
        {
            AudioManager.SetMusicPlaylist(new[] { Click, AudioManager.GetAudioItem("Jingle") });
            AudioManager.PlayMusicPlaylist();
            // 4.5 s lets both tracks finish, after which the playlist stops and no music remains
            // current.
            Step(0.5f, 9);
            Assert.False(AudioManager.IsPlaylistPlaying());
            Assert.Null(AudioManager.GetCurrentMusic());

            AudioManager.ClearPlaylist();
            Assert.Empty(AudioManager.GetMusicPlaylist());
            // Playing an empty playlist returns null.
            Assert.Null(AudioManager.PlayMusicPlaylist());
        }

        [Fact]
        public void ShuffledPlaylistPlaysEachTrackOnceWithoutLoop()
        {
            Random.InitState(5);
            manager.shufflePlaylist = true;
            AudioManager.SetMusicPlaylist(new[] { Click, AudioManager.GetAudioItem("Jingle"), Theme });
            AudioManager.PlayMusicPlaylist();
            string[] played = new[] { Current, AudioManager.PlayNextMusicOnPlaylist().AudioItem.name, AudioManager.PlayNextMusicOnPlaylist().AudioItem.name };
            // Shuffle plays each of the three tracks once, then stops because the playlist does
            // not loop.
            Assert.Equal(3, played.Distinct().Count());
            Assert.Null(AudioManager.PlayNextMusicOnPlaylist());

            AudioManager.PlayMusicPlaylist();
            string first = Current;
            AudioManager.PlayNextMusicOnPlaylist();
            AudioManager.PlayPreviousMusicOnPlaylist();
            // Going back after going forward returns to the same shuffled track.
            Assert.Equal(first, Current);
        }
    }
}
