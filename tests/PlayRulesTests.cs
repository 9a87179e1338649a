/*
 * Checks how one play combines its volume factors, pitch, pan, delays, clip window and fade-in,
 * and how pooled, unpooled, one-shot and gapless-looping plays behave. Each test changes the Click
 * item of the freshly built scene in stages and advances simulated time with Step. The assertions
 * therefore depend on the order of those changes and steps within each test.
 */
namespace Tests
{
    using System.Linq;
    using Audio;
    using UnityEngine;
    using Xunit;

    public class PlayRulesTests : SceneFixture
    {
        [Fact]
        public void VolumeIsEveryFactorTimesTheOthers()
        {
            AudioItem click = Click;
            click.subItems[0].volume = 0.8f;
            click.volume = 0.5f;
            AudioManager.GetCategory("SFX").Volume = 0.5f;
            AudioManager.SetGlobalVolume(0.5f);
            // Every factor multiplies: sub-item 0.8 × item 0.5 × category 0.5 × global 0.5 × call
            // 0.5 = 0.05.
            Assert.Equal(0.05f, AudioManager.Play(click, 0.5f).audio.volume, 4);

            // A random range far above one must still leave the volume before the category factor
            // within 0 to 1.
            click.subItems[0].randomVolume = 5;
            // A fixed seed makes the ten random volumes the same on every run.
            Random.InitState(3);
            // Some plays may return null, so only the objects that were created are checked.
            AudioObject[] played = Enumerable.Range(0, 10).Select(i => AudioManager.Play(click)).Where(o => o != null).ToArray();
            Assert.NotEmpty(played);
            Assert.All(played, o => Assert.InRange(o.volumeExcludingCategory, 0, 1));

            click.subItems[0].randomVolume = 0;
            AudioManager.SetGlobalVolume(0);
            // With a zero global volume the play is skipped and null comes back, unless the
            // manager's playWithZeroVolume flag is set.
            Assert.Null(AudioManager.Play(click));
            manager.playWithZeroVolume = true;
            Assert.Equal(0, AudioManager.Play(click).audio.volume);
        }

        [Fact]
        public void PitchPanDelaysClipTimesAndFadeIn()
        {
            AudioItem click = Click;
            AudioSubItem sub = click.subItems[0];
            // Twelve semitones down halves the pitch, which is the 0.5 asserted below.
            sub.pitchShift = -12;
            sub.pan2D = 0.5f;
            sub.delay = 0.5f;
            click.delay = 0.25f;
            // The call, item and sub-item delays add to 1.75 s, so seventeen 0.1 s steps leave it
            // waiting and the eighteenth finds it playing.
            AudioObject sound = AudioManager.Play(click, 1, 1);
            Assert.Equal(0.5f, sound.audio.pitch, 4);
            Assert.Equal(0.5f, sound.audio.panStereo);
            Step(0.1f, 17);
            Assert.False(sound.audio.isPlaying);
            Step(0.1f);
            Assert.True(sound.audio.isPlaying);

            sub.pitchShift = 0;
            sub.delay = 0;
            click.delay = 0;
            sub.clipStartTime = 0.5f;
            sub.clipStopTime = 1;
            sub.fadeIn = 1;
            // The 0.25 s start offset counts from clipStartTime, so the source sits at 0.75 while
            // AudioTime reports 0.25.
            sound = AudioManager.Play(click, 1, 0, 0.25f);
            Assert.Equal(0.75f, sound.audio.time);
            Assert.Equal(0.25f, sound.AudioTime);
            Assert.Equal(0, sound.audio.volume);
            // A one-second fade-in reaches 0.2 after 0.2 s.
            Step(0.1f, 2);
            Assert.Equal(0.2f, sound.audio.volume, 4);
            // The window from 0.5 to 1 leaves 0.25 s after the offset, so the sound has stopped by
            // 0.3 s.
            Step(0.1f);
            Assert.False(sound.IsPlaying);
        }

        [Fact]
        public void PooledUnpooledOneShotGaplessAndDistances()
        {
            AudioObject sound = AudioManager.Play(Click);
            Step(0.5f, 4);
            // Once the first play has finished, its object goes back to the pool and the next play
            // reuses it.
            Assert.Same(sound, AudioManager.Play(Click));

            Click.destroyOnLoad = false;
            AudioObject kept = AudioManager.Play(Click);
            Assert.NotSame(sound, kept);
            Step(0.5f, 4);
            // An item that is not destroyed on load gets its own object, which is destroyed when
            // it ends rather than pooled.
            Assert.False(kept);

            // The last argument asks for a one-shot, which plays on the prefab's source and
            // returns no object.
            Assert.Null(AudioManager.Play(Click, 0.5f, new Vector3(), null, 0, 0, true));
            AudioSource prefabSource = manager.audioObjectPrefab.GetComponent<AudioSource>();
            Assert.Same(Click.subItems[0].clip, prefabSource.lastOneShotClip);
            Assert.Equal(0.5f, prefabSource.lastOneShotVolume);

            AudioItem gapless = AddItem(AudioPickSubItemMode.Sequence, "a", "b");
            gapless.loopMode = AudioLoopMode.LoopSequenceGapless;
            gapless.overrideSourceSettings = true;
            gapless.sourceMinDistance = 5;
            gapless.sourceMaxDistance = 50;
            AudioObject loop = AudioManager.Play(gapless);
            Assert.Equal(5, loop.audio.minDistance);
            Assert.Equal("a", loop.audio.clip.name);
            // The clips are one second long, so 1.2 s moves the gapless sequence to "b" and 2.4 s
            // wraps it back to "a".
            Step(0.6f, 2);
            Assert.Equal("b", loop.audio.clip.name);
            Step(0.6f, 2);
            Assert.Equal("a", loop.audio.clip.name);
            loop.Stop();
            // Stopping puts the source distances back to 1 and 500, so the override does not stay
            // on the object.
            Assert.Equal(1, loop.audio.minDistance);
            Assert.Equal(500, loop.audio.maxDistance);
        }
    }
}
