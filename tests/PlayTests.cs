/*
 * Checks the Play overloads for position, parent, volume, delay and start time, then the limits on
 * how often and how many times an item can play, then each sub-item pick mode. Time moves only
 * through Step, so every timing assertion is a count of steps of a fixed length.
 */
namespace Tests
{
    using System.Linq;
    using Audio;
    using UnityEngine;
    using Xunit;

    public class PlayTests : SceneFixture
    {
        [Fact]
        public void EveryPlayFormPlaysTheItemWhereAndHowItIsAsked()
        {
            AudioObject sound = AudioManager.Play(Click);
            Assert.Equal("click", sound.SubItem.clip.name);
            Assert.True(sound.audio.isPlaying);
            // A play with no position puts the object at z = 1.
            Assert.Equal(1, sound.transform.position.z);

            Transform parent = new GameObject("Parent").transform;
            Assert.Same(parent, AudioManager.Play(Click, parent, 0.5f).transform.parent);
            Assert.Equal(0.5f, AudioManager.Play(Click, new Vector3(3, 0, 0), 0.5f).audio.volume);
            Assert.Equal(7, AudioManager.Play(Click, new Vector3(7, 0, 0), parent).transform.position.x);

            // This asks for a 0.5 s delay and a start 0.25 s into the clip, so the source time is
            // set at once but silent at 0.4 s and playing at 0.6 s.
            AudioObject late = AudioManager.Play(Click, 1, 0.5f, 0.25f);
            Assert.Equal(0.25f, late.audio.time);
            Step(0.1f, 4);
            Assert.False(late.audio.isPlaying);
            Step(0.1f, 2);
            Assert.True(late.audio.isPlaying);

            Step(0.5f, 3);
            // After 2.1 s in all, every sound started here has ended and none is reported as
            // playing.
            Assert.Empty(AudioManager.GetPlayingAudioObjects());
        }

        [Fact]
        public void RateLimitAndInstanceCap()
        {
            Step(0.1f);
            AudioItem click = Click;
            click.minTimeBetweenPlay = 0.5f;
            Assert.NotNull(AudioManager.Play(click));
            // Within minTimeBetweenPlay a second play is refused and returns null.
            Assert.Null(AudioManager.Play(click));
            Step(0.5f);
            click.minTimeBetweenPlay = 0;

            click.maxInstanceCount = 2;
            AudioObject[] sounds = new AudioObject[4];
            // Three plays 0.05 s apart against a cap of two: the third makes the oldest fade out.
            for (int i = 0; i < 3; i++)
            {
                sounds[i] = AudioManager.Play(click);
                Step(0.05f);
            }
            Assert.True(sounds[0].IsFadingOut);
            // A fourth play fades out the next oldest and leaves the newest alone.
            sounds[3] = AudioManager.Play(click);
            Assert.True(sounds[1].IsFadingOut);
            Assert.False(sounds[2].IsFadingOut);
            Step(0.25f);
            // A quarter second is enough for the first fade-out to finish.
            Assert.False(sounds[0].IsPlaying);
        }

        [Fact]
        public void PickModes()
        {
            AudioItem sequence = AddItem(AudioPickSubItemMode.Sequence, "a", "b", "c");
            // Sequence mode cycles in order and wraps after the last sub-item.
            Assert.Equal("abca", string.Concat(Enumerable.Range(0, 4).Select(i => AudioManager.Play(sequence).SubItem.clip.name)));

            Random.InitState(1);
            AudioItem randomStart = AddItem(AudioPickSubItemMode.SequenceWithRandomStart, "d", "e", "f");
            int[] starts = Enumerable.Range(0, 10).Select(i =>
            {
                // Resetting lastChosen makes each play choose a new random start instead of
                // continuing the sequence.
                randomStart.lastChosen = -1;
                return randomStart.subItems.ToList().IndexOf(AudioManager.Play(randomStart).SubItem);
            }).ToArray();
            Assert.True(starts.Distinct().Count() > 1);
            // Without the reset, the next play follows on from the last start, wrapping modulo
            // three.
            Assert.Same(randomStart.subItems[(starts[9] + 1) % 3], AudioManager.Play(randomStart).SubItem);

            AudioItem random = AddItem(AudioPickSubItemMode.Random, "g", "h", "i");
            // A negative probability keeps "g" out of the random picks entirely.
            random.subItems[0].probability = -1;
            string[] randomPicks = Enumerable.Range(0, 20).Select(i => AudioManager.Play(random).SubItem.clip.name).ToArray();
            Assert.Equal(new[] { "h", "i" }, randomPicks.Distinct().OrderBy(n => n));

            AudioItem notTwice = AddItem(AudioPickSubItemMode.RandomNotSameTwice, "j", "k", "l");
            string[] picks = Enumerable.Range(0, 10).Select(i => AudioManager.Play(notTwice).SubItem.clip.name).ToArray();
            // Pairs each pick with the one before it; no two neighbours may match.
            Assert.All(picks.Skip(1).Zip(picks), pair => Assert.NotEqual(pair.First, pair.Second));

            AudioItem all = AddItem(AudioPickSubItemMode.AllSimultaneously, "m", "n", "o");
            AudioItem two = AddItem(AudioPickSubItemMode.TwoSimultaneously, "p", "q", "r");
            AudioManager.Play(all);
            AudioManager.Play(two);
            // A Disabled item whose sub-items are plain clips plays nothing.
            Assert.Null(AudioManager.Play(AddItem(AudioPickSubItemMode.Disabled, "s", "t")));
            AudioItem nested = AddItem(AudioPickSubItemMode.Disabled, "u");
            nested.subItems[0].subItemType = AudioSubItemType.Item;
            nested.subItems[0].audioItem = Theme;
            // A sub-item of type Item plays the referenced item, so the object comes from Theme's
            // clip.
            Assert.Equal("theme", AudioManager.Play(nested).SubItem.clip.name);
            Step(0.1f);
            // AllSimultaneously starts all three sub-items together; TwoSimultaneously starts two
            // different ones.
            Assert.Equal(3, AudioManager.GetPlayingAudioObjects(all).Select(o => o.SubItem).Distinct().Count());
            Assert.Equal(2, AudioManager.GetPlayingAudioObjects(two).Select(o => o.SubItem).Distinct().Count());
        }
    }
}
