/*
 * Exercises AudioManager's playback controls, queries, global volume, mute switches and locks,
 * run-time categories and items, listener choice and inspector checks, driven through the manager
 * and the Click and Theme items inherited from SceneFixture. Simulated time moves only through
 * Step, so each assertion sees the state left by the frames before it.
 */
namespace Tests
{
    using System.Reflection;
    using System.Runtime.Loader;
    using Audio;
    using UnityEngine;
    using Xunit;

    public class ControlTests : SceneFixture
    {
        [Fact]
        public void StopPauseAndResume()
        {
            AudioObject music = AudioManager.PlayMusic(Theme);
            AudioObject[] clicks = { AudioManager.Play(Click), AudioManager.Play(Click) };
            Step(0.1f);
            // Stop with a fade time returns true and starts a fade-out on every instance of the
            // item instead of ending it; the plain Stop that follows then ends both at once.
            Assert.True(AudioManager.Stop(Click, 0.5f));
            Assert.True(clicks[0].IsFadingOut && clicks[1].IsFadingOut);
            Assert.True(AudioManager.Stop(Click));
            Assert.False(clicks[0].IsPlaying || clicks[1].IsPlaying);
            // A null item matches nothing, so Stop reports false.
            Assert.False(AudioManager.Stop(null));

            AudioObject click = AudioManager.Play(Click);
            Step(0.1f);
            // Pausing the SFX category pauses only its own objects; the music, in another
            // category, keeps playing.
            AudioManager.PauseCategory(AudioManager.GetCategory("SFX"));
            Assert.True(click.IsPaused);
            Assert.False(music.IsPaused);
            AudioManager.UnpauseCategory(AudioManager.GetCategory("SFX"));
            Assert.False(click.IsPaused);

            AudioManager.PauseAll();
            Assert.True(click.IsPaused && music.IsPaused);
            // The test expects a paused click still to count as playing after these seconds, so a
            // pause keeps the object alive instead of letting it run out.
            Step(0.5f, 4);
            Assert.True(click.IsPlaying);
            AudioManager.UnpauseAll();
            Assert.False(click.IsPaused || music.IsPaused);
            // Unpausing must also restart the AudioSource, whose Pause in the engine clears
            // isPlaying.
            Assert.True(click.audio.isPlaying);

            AudioManager.StopAll();
            Assert.False(click.IsPlaying || music.IsPlaying);
            // StopAll also clears the current music.
            Assert.Null(AudioManager.GetCurrentMusic());
        }

        [Fact]
        public void WhatPlays()
        {
            // Loads a second copy of the assembly into a collectible load context, so
            // AudioManager's static state there is untouched by this scene; IsPlaying on null must
            // then return false rather than throw.
            Assembly fresh = new AssemblyLoadContext("before the first frame", true).LoadFromAssemblyPath(typeof(AudioManager).Assembly.Location);
            Assert.False((bool)fresh.GetType("Audio.AudioManager").GetMethod("IsPlaying").Invoke(null, new object[] { null }));

            AudioObject click = AudioManager.Play(Click);
            AudioObject music = AudioManager.PlayMusic(Theme);
            Step(0.1f);
            Assert.True(AudioManager.IsPlaying(Click));
            Assert.Equal(new[] { click }, AudioManager.GetPlayingAudioObjects(Click));
            // Both the click and the music are playing, so the unfiltered query returns two
            // objects.
            Assert.Equal(2, AudioManager.GetPlayingAudioObjects().Length);
            Assert.Equal(new[] { music }, AudioManager.GetAudioObjectsInCategory(AudioManager.GetCategory("Music")));
            Assert.Equal(1, AudioManager.GetPlayingAudioObjectsCount(Theme));
            // The test expects the click to have ended after these steps, after which IsPlaying
            // for it is false.
            Step(0.5f, 3);
            Assert.False(AudioManager.IsPlaying(Click));
        }

        [Fact]
        public void GlobalVolumeReachesWhatPlaysAndDisableAudioPlaysNothing()
        {
            AudioObject click = AudioManager.Play(Click);
            Step(0.1f);
            // The global volume reaches sources already playing: the click's source reads 0.5
            // right away, with no frame in between.
            AudioManager.SetGlobalVolume(0.5f);
            Assert.Equal(0.5f, AudioManager.GetGlobalVolume());
            Assert.Equal(0.5f, click.audio.volume);

            // With DisableAudio set, Play and PlayMusic return null instead of an object.
            manager.DisableAudio = true;
            Assert.Null(AudioManager.Play(Click));
            Assert.Null(AudioManager.PlayMusic(Theme));
        }

        [Fact]
        public void PreferencesAndLocksMuteTheirCategories()
        {
            AudioObject music = AudioManager.PlayMusic(Theme);
            Step(0.1f);
            // An explicit false turns music off both times, unlike a plain toggle; the track's
            // source then reads 0 and the plain toggle brings it back to 1.
            manager.ToggleMusic(false);
            manager.ToggleMusic(false);
            Assert.False(manager.GetMusicState());
            Assert.Equal(0, music.audio.volume);
            manager.ToggleMusic();
            Assert.Equal(1, music.audio.volume);

            float mixed;
            // A plain ToggleSound turns sound off, and the mixer's voiceVolume parameter is
            // expected to read 0.
            manager.ToggleSound();
            Assert.False(manager.GetSoundState());
            Assert.True(manager.mainMixer.GetFloat("voiceVolume", out mixed) && mixed == 0);
            manager.ToggleSound(true);
            Assert.Equal(1, AudioManager.GetCategory("UI-SFX").Volume);

            // Locks are counted per key: SFX stays silent until both the menu and the cutscene
            // locks are released, while UI-SFX is left alone by game-sound locks.
            manager.LockGameSounds("menu");
            manager.LockGameSounds("cutscene");
            manager.LockVoiceSounds("menu");
            Assert.Equal(0, AudioManager.GetCategory("SFX").Volume);
            Assert.Equal(0, AudioManager.GetCategory("VoiceOvers").Volume);
            Assert.Equal(1, AudioManager.GetCategory("UI-SFX").Volume);
            // Game-sound locks also drive the mixer's soundVolume to 0.
            Assert.True(manager.mainMixer.GetFloat("soundVolume", out mixed) && mixed == 0);
            manager.UnlockGameSounds("menu");
            Assert.Equal(0, AudioManager.GetCategory("SFX").Volume);
            manager.UnlockGameSounds("cutscene");
            Assert.Equal(1, AudioManager.GetCategory("SFX").Volume);
            manager.UnlockVoiceSounds("menu");
            Assert.Equal(1, AudioManager.GetCategory("VoiceOvers").Volume);

            // A music lock silences the playing track's source until it is released.
            manager.LockMusic("ad");
            Assert.Equal(0, music.audio.volume);
            manager.UnlockMusic("ad");
            Assert.Equal(1, music.audio.volume);
        }

        [Fact]
        public void CategoriesAndItemsAtRunTime()
        {
            // Removing an unknown category does nothing; removing an existing one makes
            // GetCategory return null.
            Assert.Null(AudioManager.GetCategory("Ambience"));
            AudioManager.RemoveCategory("Ambience");
            AudioManager.RemoveCategory("VoiceOvers");
            Assert.Null(AudioManager.GetCategory("VoiceOvers"));

            AudioCategory sfx = AudioManager.GetCategory("SFX");
            AudioClip clip = Click.subItems[0].clip;
            // Adding to a null category registers nothing, so removing Lost later reports false.
            AudioManager.AddToCategory(null, clip, "Lost");
            AudioManager.AddToCategory(sfx, clip, "Boom");
            Assert.True(AudioManager.RemoveAudioItem("Boom"));
            Assert.Null(AudioManager.GetAudioItem("Boom"));
            // Boom, added at run time, could be removed, but Click, which was not, cannot.
            Assert.False(AudioManager.RemoveAudioItem("Click"));
            Assert.False(AudioManager.RemoveAudioItem("Lost"));

            AudioManager.AddToCategory(sfx, clip, "Boom");
            AudioObject boom = AudioManager.Play(AudioManager.GetAudioItem("Boom"));
            // A run-time item that is playing is kept while its object plays; the test expects
            // Boom gone only once the object has stopped.
            Step(0.5f, 2);
            Assert.NotNull(AudioManager.GetAudioItem("Boom"));
            Step(0.5f, 2);
            Assert.False(boom.IsPlaying);
            Assert.Null(AudioManager.GetAudioItem("Boom"));
            Assert.NotNull(AudioManager.GetAudioItem("Click"));
        }

        [Fact]
        public void TheListenerIsTheMainCamerasElseTheManagers()
        {
            // With no listener set, the one on Camera.main, the first active camera, is returned.
            AudioListener cameraListener = AudioManager.GetCurrentAudioListener();
            Assert.Same(Camera.main.GetComponent<AudioListener>(), cameraListener);
            AudioListener managerListener = manager.gameObject.AddComponent<AudioListener>();
            AudioManager.SetCurrentAudioListener(managerListener);
            Assert.Same(managerListener, AudioManager.GetCurrentAudioListener());
            AudioManager.SetCurrentAudioListener(cameraListener);
            // Destroy happens at the end of the next Step; the destroyed listener then compares
            // equal to null and the manager's own listener is returned.
            Object.Destroy(cameraListener.gameObject);
            Step(0.1f);
            Assert.Same(managerListener, AudioManager.GetCurrentAudioListener());
        }

        [Fact]
        public void InspectorChecks()
        {
            // AudioPrefabValid is private, so it is reached by reflection; it returns null for a
            // usable prefab and otherwise a HelpAttribute whose message names what is missing.
            MethodInfo prefabValid = typeof(AudioManager).GetMethod("AudioPrefabValid", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Null(prefabValid.Invoke(manager, null));
            manager.audioObjectPrefab = new GameObject("Empty");
            Assert.Contains("AudioObject", ((Inspector.HelpAttribute)prefabValid.Invoke(manager, null)).message);
            manager.audioObjectPrefab.AddComponent<AudioObject>();
            Assert.Contains("AudioSource", ((Inspector.HelpAttribute)prefabValid.Invoke(manager, null)).message);
            manager.audioObjectPrefab = null;
            Assert.Contains("needs a prefab", ((Inspector.HelpAttribute)prefabValid.Invoke(manager, null)).message);

            // Without separated cross-fade, both times read the shared musicCrossFadeTime; setting
            // separatedCrossFade shows the values stored before.
            manager.musicCrossFadeTime = 2;
            manager.MusicCrossFadeTime_In = 1;
            manager.MusicCrossFadeTime_Out = 3;
            Assert.True(manager.NotSeparatedCrossFade() && !manager.SeparatedCrossFade());
            Assert.Equal(2, manager.MusicCrossFadeTime_In);
            Assert.Equal(2, manager.MusicCrossFadeTime_Out);
            manager.separatedCrossFade = true;
            Assert.True(manager.SeparatedCrossFade() && !manager.NotSeparatedCrossFade());
            Assert.Equal(1, manager.MusicCrossFadeTime_In);
            Assert.Equal(3, manager.MusicCrossFadeTime_Out);
            // With music disabled, the separated option is hidden too.
            manager.MusicEnabled = false;
            Assert.False(manager.IsMusicEnabled() || manager.SeparatedCrossFade());
        }
    }
}
