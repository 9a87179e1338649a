namespace Audio
{
    using Bundles;
    using Inspector;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    [AdvancedInspector]
    public class AudioManager : Manager<AudioManager>
    {
        public const string KEY_MUSIC = "KEY_MUSIC";
        public const string KEY_SOUND = "KEY_SOUND";

        /// <summary>
        /// Sound Category.
        /// </summary>
        private AudioCategory soundCategory;

        /// <summary>
        /// Music Category.
        /// </summary>
        private AudioCategory musicCategory;


        private AudioCategory UISoundCategory;

        /// <summary>
        /// Voice Over Category
        /// </summary>
        private AudioCategory voiceCategory; 
        
        /// <summary>
        /// Main mixer to control All types of audio
        /// </summary>
        [Inspect]
        public UnityEngine.Audio.AudioMixer mainMixer;


        protected static PoolableReference<AudioObject> currentMusicReference = new PoolableReference<AudioObject>();

        /// <summary>
        /// Descriptors for the music asset bundles from server
        /// </summary>
        private static List<AssetBundleDescriptor> musicDescriptors;

        /// <summary>
        /// The DLC music bundles.
        /// </summary>
        private static AssetBundle[] musicBundles;

        /// <summary>
        /// Descriptor for the audio which will retrieved from AssetBundle downloaded from server
        /// </summary>
        private static List<AssetBundleDescriptor> audioDescriptors;

        /// <summary>
        /// Audio bundles from AssetBundle Database (DLC)
        /// </summary>
        private static AssetBundle[] audioBundles;

        protected AudioListener audioListener;

        private static bool categoriesValidated = false;

        private static bool isPlaylistPlaying = false;

        private static List<int> playlistPlayed;

        protected static AudioContainer audioContainer = null;

        private static double systemTime;

        private static AudioObject[] activeObjects = new AudioObject[0];

        /// <summary>
        /// If the audio disabled is true, it will not play anything.
        /// </summary>
        [SerializeField]
        bool audioDisabled;

        private List<string> musicLocks = new List<string>();

        private List<string> soundLocks = new List<string>();

        private List<string> voiceLocks = new List<string>();


        [SerializeField]
        private float volume = 1.0f;


        #region Inspector Fields

        #region Global
        /// <summary>
        /// Prefab for new AudioObjects.
        /// For world sounds, make sure the AudioObject or holder object has a collider attached
        /// so the OnMouseEnter and OnMouseExit functions will work.
        /// </summary>
        [Inspect]
        [Help("AudioPrefabValid")]
        [DefaultPrefab("Framework5/Prefabs/AudioObject")]
        public GameObject audioObjectPrefab;

        /// <summary>
        /// When set to true, it allows audio to be played with zero volume.  This means for example, what audio prefab is playing,
        /// the audio object will be pooled 
        /// </summary>
        [Inspect]
        public bool playWithZeroVolume = false;

        [Inspect]
        public bool pooledAudioObjects = true;

        #endregion

        #region Music stuff
        [SerializeField]
        private bool musicEnabled = true;

        /// <summary>
        /// Is the Music Enabled? With no additional lock.
        /// </summary>
        [Group("Music")]
        [Inspect]
        public bool MusicEnabled
        {
            set
            {
                // Setting the same value again returns early, so it does not pause or restart the
                // current music.
                if (musicEnabled == value)
                {
                    return;
                }
                musicEnabled = value;

                // if we don't have anything playing right now, exit
                if (!CurrentMusic)
                {
                    return;
                }
                if (value)
                {
                    if (CurrentMusic.IsPaused)
                    {
                        CurrentMusic.Play();
                    }
                }
                else
                {
                    CurrentMusic.Pause();
                }
            }
            get
            {
                return musicEnabled;
            }
        }

        [Inspect]
        public AudioCategory[] audioCategories = new AudioCategory[0];
        [Inspect("IsMusicEnabled")]
        [Group("Music")]
        public bool separatedCrossFade;
        [Inspect("NotSeparatedCrossFade")]
        [Group("Music")]
        public float musicCrossFadeTime;

        [SerializeField]
        private float musicCrossFadeTime_In, musicCrossFadeTime_Out;

        [Inspect("SeparatedCrossFade")]
        [Group("Music")]
        public float MusicCrossFadeTime_In
        {

            get
            {
                // When separatedCrossFade is off, both the fade-in and fade-out getters return the
                // shared musicCrossFadeTime.
                return separatedCrossFade ? musicCrossFadeTime_In : musicCrossFadeTime;
            }
            set
            {
                this.musicCrossFadeTime_In = value;
            }
        }

        [Inspect("SeparatedCrossFade")]
        [Group("Music")]
        public float MusicCrossFadeTime_Out
        {
            get
            {
                return separatedCrossFade ? musicCrossFadeTime_Out : musicCrossFadeTime;
            }
            set
            {
                this.musicCrossFadeTime_Out = value;
            }
        }

        public bool SeparatedCrossFade()
        {
            return separatedCrossFade && IsMusicEnabled();
        }
        /// <summary>
        /// Inspect playlist of music items.
        /// </summary>
        [Inspect("IsMusicEnabled")]
        [Group("Music")]
        public AudioItem[] musicPlaylist;
        /// <summary>
        /// Determine whether to Loop on the Playlist of music items.
        /// </summary>
        [Inspect("IsMusicEnabled")]
        [Group("Music")]
        public bool loopPlaylist;
        /// <summary>
        /// Should the music be shuffled?
        /// </summary>
        [Inspect("IsMusicEnabled")]
        [Group("Music")]
        public bool shufflePlaylist;
        /// <summary>
        /// Should the music fade in/out on next track?
        /// </summary>
        [Inspect("IsMusicEnabled")]
        [Group("Music")]
        public bool crossfadePlaylist;
        /// <summary>
        /// Delay in seconds between one track ends and next track starts.
        /// </summary>
        [Inspect("IsMusicEnabled")]
        [Group("Music")]
        public float delayBetweenPlaylistTracks = 1.0f;

        #endregion

        #endregion

        #region Global

        /// <summary>
        /// If the audio disabled is true, it will not play anything.
        /// </summary>
        [Inspect]
        public bool DisableAudio
        {
            get
            {
                return audioDisabled;
            }
            set
            {

                if (audioDisabled != value)
                {
                    audioDisabled = value;
                }
            }
        }

        /// <summary>
        /// Global volume from 0 to 1. It is applied to every audio.
        /// </summary>
        [RangeValue(0, 1)]
        [Inspect]
        public float Volume
        {
            get { return volume; }
            set
            {
                // Only objects that are playing have their volume reapplied. Paused objects pick
                // up the new volume when ApplyVolume next runs.
                if (value != volume)
                {
                    volume = value;
                    var ao = GetPlayingAudioObjects();
                    for (int i = 0; i < ao.Length; i++)
                    {
                        ao[i].ApplyVolume();
                    }
                }
            }
        }

        private HelpAttribute AudioPrefabValid()
        {
            if (audioObjectPrefab == null)
            {
                return new HelpAttribute(HelpType.Error, "The AudioManager needs a prefab to play sound in a world.");
            }

            AudioObject script = audioObjectPrefab.GetComponent<AudioObject>();
            if (script == null)
            {
                return new HelpAttribute(HelpType.Error, "The prefab needs an AudioObject.");
            }

            AudioSource source = audioObjectPrefab.GetComponent<AudioSource>();
            if (source == null)
            {
                return new HelpAttribute(HelpType.Error, "The prefab needs an AudioSource.");
            }

            return null;
        }

        #endregion

        #region Music

        /// <summary>
        /// Access the audio container.
        /// </summary>
        protected static AudioContainer AudioContainer
        {
            get
            {
                if (audioContainer == null)
                {
                    // The container is cached in a static field after the first lookup on the
                    // instance.
                    audioContainer = Instance.GetComponent<AudioContainer>();
                }

                return audioContainer;
            }
        }

        public bool IsMusicEnabled()
        {
            return MusicEnabled;
        }

        public bool NotSeparatedCrossFade()
        {
            return !separatedCrossFade && IsMusicEnabled();
        }

        #endregion


        #region DateTime

        /// <summary>
        /// Get current System time in seconds since startup (from RealtimeSinceStartup)
        /// </summary>
        public static double SystemTime
        {
            get { return systemTime; }
        }

        #endregion

        #region Singleton code

        public void LockMusic(string key)
        {
            if (!musicLocks.Contains(key))
            {
                musicLocks.Add(key);
            }

            RefreshMusicState();
        }

        public void LockGameSounds(string key)
        {
            if (!soundLocks.Contains(key))
            {
                soundLocks.Add(key);
            }

            RefreshSoundState();

        }


        public void LockVoiceSounds(string key)
        {
            if (!voiceLocks.Contains(key))
            {
                voiceLocks.Add(key);
            }

            RefreshSoundState();
        }

        private void RefreshMusicState()
        {
            bool isMusicOn =(bool) Preference.ActiveProfile.GetValue(KEY_MUSIC);
             // Any single music lock mutes the music, whatever the preference says. Unmuting
             // restores the volume saved in Awake.
             float newVol = musicLocks.Count <= 0 && isMusicOn ? musicCategory.InitialVolume : 0;

            musicCategory.Volume = newVol;
        }

        private void RefreshSoundState()
        {
            bool isSoundOn = (bool)Preference.ActiveProfile.GetValue(KEY_SOUND);

            float newVol = soundLocks.Count <= 0 && isSoundOn ? soundCategory.InitialVolume : 0;
            // UI sounds follow only the sound preference; locks never silence them.
            float uiNewVol = isSoundOn ? UISoundCategory.InitialVolume : 0;
            float newVoiceVol = voiceLocks.Count <= 0 && isSoundOn ? voiceCategory.InitialVolume : 0;

            // The 0-to-1 category volume is written directly as the mixer parameter value.
            mainMixer.SetFloat("soundVolume", newVol);

            mainMixer.SetFloat("voiceVolume", newVoiceVol);

            soundCategory.Volume = newVol;
            UISoundCategory.Volume = uiNewVol;
            voiceCategory.Volume = newVoiceVol;
        }

        public void UnlockMusic(string key)
        {
            musicLocks.Remove(key);
            RefreshMusicState();
        }

        public void UnlockGameSounds(string key)
        {
            soundLocks.Remove(key);
            RefreshSoundState();
        }

        public void UnlockVoiceSounds(string key)
        {
            voiceLocks.Remove(key);
            RefreshSoundState();
        }


        public void ToggleMusic(bool? forcedOption = null)
        {
            bool isMusicOn = (bool)Preference.ActiveProfile.GetValue(KEY_MUSIC);

            // If forced 
            // else toggle based on the current checked value
            Preference.ActiveProfile.SetValue( KEY_MUSIC , forcedOption.HasValue ? 
                                               forcedOption.Value : !isMusicOn);

            RefreshMusicState();
        }

        public void ToggleSound(bool? forcedOption = null)
        {
            bool isSoundOn = (bool)Preference.ActiveProfile.GetValue(KEY_SOUND);

            Preference.ActiveProfile.SetValue( KEY_SOUND , forcedOption.HasValue ? 
                                               forcedOption.Value : !isSoundOn);

            RefreshSoundState();
        }

        public bool GetMusicState()
        {
            return (bool)Preference.ActiveProfile.GetValue(KEY_MUSIC);
        }

        public bool GetSoundState()
        {
            return (bool)Preference.ActiveProfile.GetValue(KEY_SOUND);
        }

        #endregion
        #region Music
        /// <summary>
        /// The current music that is playing.
        /// </summary>
        private static AudioObject CurrentMusic
        {
            get
            {
                return currentMusicReference.Get();
            }
            set
            {
                currentMusicReference.Set(value, true);
            }
        }

        #endregion
        void OnApplicationFocus(bool focus)
        {
            if (!focus)
            {
                return;
            }
            StartCoroutine(RestartMusic());
        }
        /// <summary>
        /// Plays the music or SFX by using the audioTag label to access the AudioContainer
        /// and audio item in a category
        /// </summary>
        /// <param name="audioTag">the label to access the AudioItem from the AudioContainer</param>
        /// <param name="isMusic">Whether it is music or SFX</param>
        /// <returns></returns>
        public static AudioObject Play(AudioTag audioTag, bool isMusic = false)
        {

            // An unknown tag returns null.
            if (AudioContainer.AllAudio.ContainsKey(audioTag))
                if (isMusic)
                {
                    // Music is only restarted when the tag names a different item from the current
                    // one; asking again for the same tag returns null and leaves the current track
                    // alone.
                    if (CurrentMusic == null || CurrentMusic.AudioItem.name != AudioContainer.AllAudio[audioTag].Object.name)
                    {
                        // Stop the music from playing first when it is changed
                        for (int i = 0; i < Instance.transform.childCount; ++i)
                            GameObject.Destroy(Instance.transform.GetChild(i).gameObject);

                        AudioItem audioItem = AudioContainer.AllAudio[audioTag].Object;
                        return PlayMusic(audioItem);
                    }
                }
                else return Play(AudioContainer.AllAudio[audioTag].Object);

            return null;
        }

        private IEnumerator RestartMusic()
        {
            if (CurrentMusic == null)
            {
                yield break;
            }

            // The item and its position are read before StopMusic, which clears CurrentMusic.
            AudioItem music = CurrentMusic.AudioItem;

            if (music == null)
            {
                yield break;
            }

            float time = CurrentMusic.AudioTime;

            StopMusic();
           
            // A frame passes between stop and restart so the stopped object can finish stopping
            // before the new one starts.
            yield return null;

            AudioObject playing = PlayMusic(music);

            if (playing != null)
            {
                // Playback resumes at the saved position, so regaining focus does not restart the
                // track from the beginning.
                playing.AudioTime = time;
            }
        }


        public static AudioObject PlayMusicWithIntro(AudioItem intro, AudioItem music)
        {
            Universe.Instance.StartCoroutine(StartMusic(intro, music));

            return PlayMusic(intro, 1, 0, 0);
        }

        private static IEnumerator StartMusic(AudioItem intro, AudioItem music)
        {
            // This waits for the length of the first intro clip only, and then switches to the
            // main music.
            yield return new WaitForSeconds(intro.subItems[0].clip.length);

            if (CurrentMusic == null)
            {
                yield return PlayMusic(music, 1, 0, 0);
            }
            else if (CurrentMusic.name == intro.subItems[0].clip.name)
            {
                yield return PlayMusic(music, 1, 0, 0);
            }
            else
            {
                yield return null;
            }
        }

        /// <summary>
        /// Plays a music item, as the background music. This besides of using PlayAudio,
        /// takes care to stop all other running background music.
        /// </summary>
        /// <param name="music">The music item to play.</param>
        /// <returns>Reference to the played AudioObject component.</returns>
        public static AudioObject PlayMusic(AudioItem music)
        {
            return PlayMusic(music, 1, 0, 0);
        }
        public static AudioObject PlayMusic(AudioItem music, float volume)
        {
            return PlayMusic(music, volume, 0, 0);
        }
        public static AudioObject PlayMusic(AudioItem music, float volume, float delay)
        {
            return PlayMusic(music, volume, delay, 0);
        }

        public static AudioObject PlayMusic(AudioItem music, float volume, float delay, float startTime)
        {
            // Any direct music play ends playlist mode; PlayMusicTrackWithID sets the flag again
            // after its own call.
            isPlaylistPlaying = false;

            AudioListener listener = GetCurrentAudioListener();
            if (listener == null)
            {
                return null;
            }

            return PlayMusic(music, listener.transform.position + listener.transform.forward, listener.transform, volume, delay, startTime);
        }

        /// <summary>
        /// Plays a music item, as the background music. This besides of using PlayAudio,
        /// takes care to stop all other running background music.
        /// </summary>
        /// <param name="music">The music item to play.</param>
        /// <returns>Reference to the played AudioObject component.</returns>
        public static AudioObject PlayMusic(AudioItem music, Vector3 worldPosition, Transform parentObj, float volume, float delay, float startTime)
        {
            isPlaylistPlaying = false;

            if (!Instance.IsMusicEnabled())
            {
                return null;
            }

            // The fade-in only happens when it replaces earlier music, so the first track of a
            // session starts at full volume.
            bool hadCurrentMusic;

            // Stops previous music
            if (CurrentMusic != null)
            {
                hadCurrentMusic = true;
                CurrentMusic.Stop(Instance.MusicCrossFadeTime_Out);
            }
            else
            {
                hadCurrentMusic = false;
            }
            
            CurrentMusic = Play(music, volume, worldPosition, parentObj, delay, startTime, false);

            if (CurrentMusic && hadCurrentMusic && Instance.MusicCrossFadeTime_In > 0)
            {
                CurrentMusic.FadeIn(Instance.MusicCrossFadeTime_In);
            }

            return CurrentMusic;
        }

        /// <summary>
        /// Play music item with custom parameters
        /// </summary>
        /// <param name="music">Music item to play</param>
        /// <param name="delay">(Optional) Delay in seconds before playing it</param>
        /// <param name="fadeIn">(Optional) Time fade in time in seconds</param>
        /// <param name="fadeOut">(Optional) Time fade out time in seconds</param>
        /// <param name="startTime">(Optional)Where should it start playing in seconds</param>
        /// <param name="volume">(Optional) Volume from 0 to 1</param>
        /// <param name="parentObj">(Optional)Parent of the music player object</param>
        /// <returns></returns>
        public static AudioObject PlayMusicCustom(AudioItem music, float? delay = null, float? fadeIn = null, float? fadeOut = null,
                                                float? startTime = null, float? volume = null, Transform parentObj = null,
                                                UnityEngine.Vector3? worldPosition = null)
        {
            isPlaylistPlaying = false;

            if (!Instance.DoesAudioItemExist(music))
            {
                return null;
            }

            if (!Instance.IsMusicEnabled())
            {
                return null;
            }

            float _delay,_fadeIn,_fadeOut,_startTime,_volume;
            Transform _parentObj;
            Vector3 _worldPosition;

            AudioListener listener = GetCurrentAudioListener();
            if (listener == null)
            {
                return null;
            }

            // Only change the variable for default parameters if value exist(not null)
            _delay = delay.HasValue ? delay.Value : 0;
            _fadeIn = fadeIn.HasValue ? fadeIn.Value : Instance.MusicCrossFadeTime_In;
            _fadeOut = fadeOut.HasValue ? fadeOut.Value : Instance.MusicCrossFadeTime_Out;
            _startTime = startTime.HasValue ? startTime.Value : 0;
            _volume = volume.HasValue ? volume.Value : 1;
            _worldPosition = worldPosition.HasValue ? worldPosition.Value : listener.transform.position + listener.transform.forward;
            _parentObj = parentObj ? parentObj : listener.transform;

            // Stops previous music
            if (CurrentMusic != null)
            {

                CurrentMusic.Stop(_fadeOut);
            }


            CurrentMusic = Play(music, _volume, _worldPosition, _parentObj, _delay, _startTime, false);

            if (CurrentMusic)
            {

                CurrentMusic.FadeIn(_fadeIn);
            }

            return CurrentMusic;
        }

        public static bool StopMusic()
        {
            return StopMusic(0);
        }

        public static bool StopMusic(float fadeOut)
        {
            if (CurrentMusic != null)
            {
                CurrentMusic.Stop(fadeOut);
                // The reference is cleared at once, while the object may keep fading out for
                // fadeOut seconds.
                CurrentMusic = null;
                return true;
            }
            return false;
        }

        public static bool PauseMusic()
        {
            if (CurrentMusic != null)
            {
                CurrentMusic.Pause();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check if the background music is paused
        /// </summary>
        public static bool IsMusicPaused()
        {
            if (CurrentMusic != null)
            {
                return CurrentMusic.IsPaused;
            }
            return false;
        }

        public static bool UnpauseMusic()
        {
            // Music stays paused while music is disabled, matching the MusicEnabled setter, which
            // pauses it.
            if (!Instance.musicEnabled)
            {
                return false;
            }

            if (CurrentMusic != null && CurrentMusic.IsPaused)
            {
                CurrentMusic.Play();
                return true;
            }
            return false;
        }

        public static int EnqueueMusic(AudioItem music)
        {
            int size;
            if (Instance.musicPlaylist == null)
            {
                size = 1;
            }
            else
            {
                size = Instance.musicPlaylist.Length + 1;
            }

            // The array is replaced by a new one, so arrays taken earlier from musicPlaylist are
            // not changed. The return value is the new length, so the new item's index is that
            // value minus one.
            AudioItem[] newPlaylist = new AudioItem[size];

            if (Instance.musicPlaylist != null)
            {
                Instance.musicPlaylist.CopyTo(newPlaylist, 0);
            }

            newPlaylist[size - 1] = music;

            Instance.musicPlaylist = newPlaylist;

            return size;
        }

        public static string[] GetMusicPlaylist()
        {
            string[] list = new string[Instance.musicPlaylist != null ? Instance.musicPlaylist.Length : 0];
            for (int i = 0; i < list.Length; i++)
            {
                AudioItem track = Instance.musicPlaylist[i];
                list[i] = track != null ? track.name : null;
            }
            return list;
        }

        public static void SetMusicPlaylist(AudioItem[] playlist)
        {
            // The playlist is copied so later changes to the caller's array do not reach it; null
            // gives an empty playlist.
            AudioItem[] newPlaylist = new AudioItem[playlist != null ? playlist.Length : 0];
            if (newPlaylist.Length > 0)
            {
                Array.Copy(playlist, newPlaylist, newPlaylist.Length);
            }
            Instance.musicPlaylist = newPlaylist;
        }

        public static AudioObject PlayMusicPlaylist()
        {
            Instance.ResetLastPlayedList();
            return Instance.PlayNextMusicOnPlaylist(0);
        }

        public static AudioObject PlayNextMusicOnPlaylist()
        {
            if (IsPlaylistPlaying())
            {
                return Instance.PlayNextMusicOnPlaylist(0);
            }

            return null;
        }
        public static AudioObject PlayPreviousMusicOnPlaylist()
        {
            if (IsPlaylistPlaying())
            {
                return Instance.PlayPreviousMusicOnPlaylist(0);
            }

            return null;
        }

        public static bool IsPlaylistPlaying()
        {
            return isPlaylistPlaying;
        }

        public static void ClearPlaylist()
        {
            Instance.musicPlaylist = null;
        }

        #region Sounds Play

        /// <summary>
        /// Plays an audio item.
        /// </summary>
        /// <param name="audioItem">The audio item to play.</param>
        /// <returns>Reference to the played AudioObject component.</returns>
        public static AudioObject Play(AudioItem audioItem)
        {
            return Play(audioItem, 1, 0, 0);
        }
        public static AudioObject Play(AudioItem audioItem, float volume)
        {
            return Play(audioItem, volume, 0, 0);
        }
        public static AudioObject Play(AudioItem audioItem, float volume, float delay)
        {
            return Play(audioItem, volume, delay, 0);
        }
        public static AudioObject Play(AudioItem audioItem, float volume, float delay, float startTime)
        {
            if (Instance == null)
            {
                return null;
            }

            AudioListener listener = GetCurrentAudioListener();
            if (listener == null)
            {
                return null;
            }

            return Play(audioItem, listener.transform.position + listener.transform.forward, null, volume, delay, startTime);
        }

        /// <summary>
        /// Plays an audio item.
        /// </summary>
        /// <param name="audioItem">The audio item to play.</param>
        /// <param name="volume">The volume with which to play the audio. Range [0.0, 1.0]. The objects global volume is still applied.</param>
        /// <param name="delay">The delay in seconds before starting to play the audio. For example if an effect should start 2 seconds after player has entered a room.</param>
        /// <param name="startTime">The offset in seconds from audio clip start. For example if you need to start the audio across multiple levels, "netronomes" style.</param>
        /// <param name="parentObj">The transform to which the audio object is parented to. If specified, the audio object will stick to moving objects. Works slightly different with AudioObject's pool settings.</param>
        /// <returns>Reference to the played AudioObject component.</returns>
        public static AudioObject Play(AudioItem audioItem, Transform parentObj, float volume, float delay, float startTime)
        {
            return Play(audioItem, parentObj.position, parentObj, volume, delay, startTime);
        }
        public static AudioObject Play(AudioItem audioItem, Transform parentObj)
        {
            return Play(audioItem, parentObj, 1, 0, 0);
        }
        public static AudioObject Play(AudioItem audioItem, Transform parentObj, float volume)
        {
            return Play(audioItem, parentObj, volume, 0, 0);
        }
        public static AudioObject Play(AudioItem audioItem, Transform parentObj, float volume, float delay)
        {
            return Play(audioItem, parentObj, volume, delay, 0);
        }

        /// <summary>
        /// Plays an audio item.
        /// </summary>
        /// <param name="audioItem">The audio item to play.</param>
        /// <param name="volume">The volume with which to play the audio. Range [0.0, 1.0]. The objects global volume is still applied.</param>
        /// <param name="delay">The delay in seconds before starting to play the audio. For example if an effect should start 2 seconds after player has entered a room.</param>
        /// <param name="startTime">The offset in seconds from audio clip start. For example if you need to start the audio across multiple levels, "netronomes" style.</param>
        /// <returns>Reference to the played AudioObject component.</returns>
        public static AudioObject Play(AudioItem audioItem, Vector3 position, float volume, float delay, float startTime)
        {
            return Play(audioItem, position, null, volume, delay, startTime);
        }
        public static AudioObject Play(AudioItem audioItem, Vector3 position)
        {
            return Play(audioItem, position, 1, 0, 0);
        }
        public static AudioObject Play(AudioItem audioItem, Vector3 position, float volume)
        {
            return Play(audioItem, position, volume, 0, 0);
        }
        public static AudioObject Play(AudioItem audioItem, Vector3 position, float volume, float delay)
        {
            return Play(audioItem, position, volume, delay, 0);
        }

        /// <summary>
        /// Plays an audio item.
        /// </summary>
        /// <param name="audioItem">The audio item to play.</param>
        /// <param name="volume">The volume with which to play the audio. Range [0.0, 1.0]. The objects global volume is still applied.</param>
        /// <param name="delay">The delay in seconds before starting to play the audio. For example if an effect should start 2 seconds after player has entered a room.</param>
        /// <param name="startTime">The offset in seconds from audio clip start. For example if you need to start the audio across multiple levels, "netronomes" style.</param>
        /// <param name="parentObj">The transform to which the audio object is parented to. If specified, the audio object will stick to moving objects. Works slightly different with AudioObject's pool settings.</param>
        /// <param name="worldPosition">The world position where the audio should be played in. If specified, the audio object will only set it's initial position to the position given. Works slightly different for ambient tracks, which get randomized position and are not parented to parentObj. Works slightly different with AudioObject's pool settings.</param>
        /// <returns>Reference to the played AudioObject component.</returns>
        public static AudioObject Play(AudioItem audioItem, Vector3 worldPosition, Transform parentObj, float volume, float delay, float startTime)
        {
            return Play(audioItem, volume, worldPosition, parentObj, delay, startTime, false);
        }
        public static AudioObject Play(AudioItem audioItem, Vector3 worldPosition, Transform parentObj)
        {
            return Play(audioItem, worldPosition, parentObj, 1, 0, 0);
        }
        public static AudioObject Play(AudioItem audioItem, Vector3 worldPosition, Transform parentObj, float volume)
        {
            return Play(audioItem, worldPosition, parentObj, volume, 0, 0);
        }
        public static AudioObject Play(AudioItem audioItem, Vector3 worldPosition, Transform parentObj, float volume, float delay)
        {
            return Play(audioItem, worldPosition, parentObj, volume, delay, 0);
        }
        #endregion

        #region Playing Audio World de facto
        /// <summary>
        /// Plays an audio item.
        /// </summary>
        /// <param name="audioItem">The audio item to play.</param>
        /// <param name="volume">The volume with which to play the audio. Range [0.0, 1.0]. The objects global volume is still applied.</param>
        /// <param name="worldPosition">The world position where the audio should be played in. If specified, the audio object will only set it's initial position to the position given. Works slightly different for ambient tracks, which get randomized position and are not parented to parentObj. Works slightly different with AudioObject's pool settings.</param>
        /// <param name="parentObj">The transform to which the audio object is parented to. If specified, the audio object will stick to moving objects. Works slightly different with AudioObject's pool settings.</param>
        /// <param name="delay">The delay in seconds before starting to play the audio. For example if an effect should start 2 seconds after player has entered a room.</param>
        /// <param name="startTime">The offset in seconds from audio clip start. For example if you need to start the audio across multiple levels, "netronomes" style.</param>
        /// <param name="playWithoutAudioObject">If it is set to true, the audio will play directly from the prefab object's audio source, instead of using a pooled GameObject. Some audio item configuration such as set looping, delay and random stuff are ignored in this mode. But it doesn't allocate any memory nor requires any CPU time.</param>
        /// <returns>Reference to the played AudioObject component.</returns>
        public static AudioObject Play(AudioItem audioItem, float volume, Vector3 worldPosition, Transform parentObj, float delay, float startTime, bool playWithoutAudioObject)
        {
            if (audioItem == null || Instance.audioDisabled)
            {
                return null;
            }

            // An item with lastPlayedTime of 0 or less has never played, so the rate limit only
            // applies after a first play. Example: minTimeBetweenPlay 0.5 and last play at 10.0
            // rejects any call before SystemTime 10.5.
            if (audioItem.lastPlayedTime > 0 && SystemTime < audioItem.lastPlayedTime + audioItem.minTimeBetweenPlay)
            {
                return null;
            }

            // A maxInstanceCount of 0 or less means no cap on simultaneous instances of this item.
            if (audioItem.maxInstanceCount > 0)
            {
                AudioObject[] sameAudioItems = GetPlayingAudioObjects(audioItem);
                if (sameAudioItems.Length >= audioItem.maxInstanceCount)
                {
                    // This picks the instance with the smallest StartedPlayingAtTime, which is the
                    // one that started earliest. Instances already fading out are skipped so they
                    // are not stopped twice.
                    AudioObject oldest = null;
                    for (int i = 0; i < sameAudioItems.Length; ++i)
                    {
                        if (sameAudioItems[i].IsFadingOut)
                        {
                            continue;
                        }

                        if (oldest == null || sameAudioItems[i].StartedPlayingAtTime < oldest.StartedPlayingAtTime)
                        {
                            oldest = sameAudioItems[i];
                        }
                    }
                    // If every instance is already fading out, nothing is stopped and the new
                    // instance still plays, so the cap can be briefly exceeded.
                    if (oldest != null)
                    {
                        oldest.Stop(0.2f);
                    }
                }
            }

            return Instance.PlayAudioItem(audioItem, volume, worldPosition, parentObj, delay, startTime, playWithoutAudioObject, null);
        }

        #endregion

        #region Stop
        /// <summary>
        /// Stops all playing audio items.
        /// </summary>
        public static bool Stop(AudioItem item)
        {
            return Stop(item, -1);
        }

        /// <summary>
        /// Stops all playing audio items.
        /// </summary>
        /// <param name="fadeOutLength">The amount of seconds to fade the sound to silence before transitioning to inactive state. Pass a negative value to use AudioObject's default fade time.</param>
        public static bool Stop(AudioItem audioItem, float fadeOutLength)
        {
            if (audioItem == null)
            {
                return false;
            }
                
            AudioObject[] instances = GetPlayingAudioObjects(audioItem);
            foreach (AudioObject currentObject in instances)
            {
                if (fadeOutLength < 0)
                {
                    currentObject.Stop();
                }
                else
                { 
                    currentObject.Stop(fadeOutLength);
                }
            }
            return true;
        }

        /// <summary>
        /// Stops all playing audio items(no specified time to stop).
        /// </summary>
        public static void StopAll()
        {
            StopAll(-1);
        }

        /// <summary>
        /// Stops all playing audio items with specified period of time in seconds.
        /// </summary>
        /// <param name="fadeOutLength">The amount of seconds to fade the sound to silence before transitioning to inactive state. Pass a negative value to use AudioObject's default fade time.</param>
        public static void StopAll(float fadeOutLength)
        {
            StopMusic(fadeOutLength);
            AudioObject[] ao = GetPlayingAudioObjects();
            for (int i = 0; i < ao.Length; i++)
            {
                ao[i].Stop(fadeOutLength);
            }
        }

        #endregion

        #region Pause/Unpause
        /// <summary>
        /// Pauses all currently playing audio objects.
        /// </summary>
        public static void PauseAll()
        {
            PauseMusic();
            AudioObject[] ao = GetPlayingAudioObjects();
            for (int i = 0; i < ao.Length; i++)
            {
                ao[i].Pause();
            }
        }

        /// <summary>
        /// Unpauses all currently paused audio objects.
        /// </summary>
        public static void UnpauseAll()
        {
            UnpauseMusic();
            AudioObject[] instances = GetPlayingAudioObjects();
            foreach (AudioObject currentObject in instances)
            {
                if (currentObject.IsPaused)
                {
                    // Paused music is skipped while music is disabled; UnpauseMusic above has
                    // already made the same check.
                    if (!Instance.MusicEnabled && CurrentMusic == currentObject)
                    {
                        continue;
                    }
                    currentObject.Play();
                }
            }
        }

        /// <summary>
        /// Pauses all currently playing audio objects in specific category.
        /// </summary>
        /// <param name="category">Category whose audio objects to pause.</param>
        public static void PauseCategory(AudioCategory category)
        {
            if (CurrentMusic != null && CurrentMusic.Category == category)
            {
                PauseMusic();
            }
            AudioObject[] instances = GetAudioObjectsInCategory(category);
            foreach (AudioObject currentObject in instances)
            {
                currentObject.Pause();
            }
        }

        /// <summary>
        /// Unpauses all currently paused audio objects in specific category.
        /// </summary>
        /// <param name="category">Category whose audio objects to unpause.</param>
        public static void UnpauseCategory(AudioCategory category)
        {
            if (CurrentMusic != null && CurrentMusic.Category == category)
            {
                UnpauseMusic();
            }
            AudioObject[] instances = GetAudioObjectsInCategory(category);
            foreach (AudioObject currentObject in instances)
            {
                if (currentObject.IsPaused)
                {
                    currentObject.Play();
                }
            }
        }
        #endregion

        #region Find and GetAudioObjects
        /// <summary>
        /// Checks is cuttently specified audio item playing.
        /// </summary>
        /// <param name="audioItem">The audio item to check for.</param>
        /// <returns>If audio item is currently playing - true, else - false.</returns>
        public static bool IsPlaying(AudioItem audioItem)
        {
            // activeObjects is refreshed in Update; before the first Update it is empty.
            for (int i = 0; i < activeObjects.Length; i++)
            {
                if (activeObjects[i] && activeObjects[i].IsPlaying && activeObjects[i].AudioItem == audioItem)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets all currently playing AudioObjects which were given the specified audio item upon playing.
        /// </summary>
        /// <param name="audioItem">The audio item to look for.</param>
        /// <returns>The objects.</returns>
        public static AudioObject[] GetPlayingAudioObjects(AudioItem audioItem)
        {
            int activeCount = 0;
            for (int i = 0; i < activeObjects.Length; ++i)
            {
                if (activeObjects[i] && activeObjects[i].IsPlaying && activeObjects[i].AudioItem == audioItem)
                {
                    ++activeCount;
                }
            }
            if (activeCount == 0)
            {
                return new AudioObject[0];
            }
            AudioObject[] ret = new AudioObject[activeCount];
            int j = 0;
            for (int i = 0; i < activeObjects.Length; ++i)
            {
                if (activeObjects[i] && activeObjects[i].IsPlaying && activeObjects[i].AudioItem == audioItem)
                {
                    ret[j++] = activeObjects[i];
                }
            }
            return ret;
        }

        /// <summary>
        /// Gets all currently playing AudioObjects which are under specified category.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns>The objects.</returns>
        public static AudioObject[] GetAudioObjectsInCategory(AudioCategory category)
        {
            int activeCount = 0;
            for (int i = 0; i < activeObjects.Length; ++i)
            {
                if (activeObjects[i] && activeObjects[i].Category == category)
                {
                    ++activeCount;
                }
            }
            if (activeCount == 0)
            {
                return new AudioObject[0];
            }
            AudioObject[] ret = new AudioObject[activeCount];
            int j = 0;
            for (int i = 0; i < activeObjects.Length; ++i)
            {
                if (activeObjects[i] && activeObjects[i].Category == category)
                {
                    ret[j++] = activeObjects[i];
                }
            }
            return ret;
        }

        /// <summary>
        /// Gets all AudioObjects which are currently playing.
        /// </summary>
        /// <returns>The objects.</returns>
        public static AudioObject[] GetPlayingAudioObjects()
        {
            if (activeObjects == null || activeObjects.Length == 0)
            {
                return new AudioObject[0];
            }
            int activeCount = 0;
            for (int i = 0; i < activeObjects.Length; ++i)
            {
                if (activeObjects[i] && activeObjects[i].IsPlaying)
                {
                    ++activeCount;
                }
            }
            if (activeCount == 0)
            {
                return new AudioObject[0];
            }
            AudioObject[] ret = new AudioObject[activeCount];
            int j = 0;
            for (int i = 0; i < activeObjects.Length; ++i)
            {
                if (activeObjects[i] && activeObjects[i].IsPlaying)
                {
                    ret[j++] = activeObjects[i];
                }
            }
            return ret;
        }

        /// <summary>
        /// Gets the amount of currently playing source instances of specified audio item.
        /// </summary>
        /// <param name="audioItem">The audio item.</param>
        public static int GetPlayingAudioObjectsCount(AudioItem audioItem)
        {
            return GetPlayingAudioObjects(audioItem).Length;
        }
        #endregion

        #region Shortcuts/misc
        /// <summary>
        /// Enables or disables playing music.
        /// </summary>
        /// <param name="b">True for enabling, false for disabling.</param>
        public static void EnableMusic(bool b)
        {
            Instance.MusicEnabled = b;
        }
        #endregion

        /// <summary>
        /// Gets the the audio listener which is to be used with AudioObjects when none given.
        /// </summary>
        /// <returns>The Listener.</returns>
        public static AudioListener GetCurrentAudioListener()
        {
            //reset listener if it's object was deleted (happens when assigning scene from level editor) 
            if (Instance.audioListener != null && Instance.audioListener.gameObject == null )
            {
                Instance.audioListener = null;
            }
            // The listener is looked up on the main camera first and then on the manager. The
            // result is cached until its object is gone.
            if (Instance.audioListener == null && Camera.main != null)
            {
                Instance.audioListener = Camera.main.gameObject.GetComponent<AudioListener>();
            }
            if (Instance.audioListener == null && Instance.GetComponent<AudioListener>() != null)
            {
                Instance.audioListener = Instance.GetComponent<AudioListener>();
            }
            return Instance.audioListener;
        }

        /// <summary>
        /// Sets the the audio listener which is to be used with AudioObjects when none given.
        /// </summary>
        public static void SetCurrentAudioListener(AudioListener audioListener)
        {
            Instance.audioListener = audioListener;
        }

        public static AudioObject GetCurrentMusic()
        {
            return CurrentMusic;
        }


        /// <summary>
        /// Gets a specific audio category by name
        /// </summary>
        /// <param name="name">the name of the category</param>
        /// <returns>the AudioCategory</returns>
        public static AudioCategory GetCategory(string name)
        {
            if (Instance == null)
            {
                return null;
            }
            for (int i = 0; i < Instance.audioCategories.Length; ++i)
            {
                if (Instance.audioCategories[i].name == name)
                {
                    return Instance.audioCategories[i];
                }
            }
            return null;
        }

        public static void SetGlobalVolume(float volume)
        {
            Instance.Volume = volume;
        }

        public static float GetGlobalVolume()
        {
            return Instance.Volume;
        }

        public static void RemoveCategory(string categoryName)
        {
            int i;
            int indexToRemove = -1;
            int count = Instance.audioCategories != null ? Instance.audioCategories.Length : 0;
            for (i = 0; i < count; ++i)
            {
                if (Instance.audioCategories[i].name == categoryName)
                {
                    indexToRemove = i;
                    break;
                }
            }
            if (indexToRemove == -1)
            {
                return;
            }
            // Removal copies everything except the first category with that name into a new array
            // that is one shorter, and marks the categories for re-analysis.
            AudioCategory[] removed = new AudioCategory[Instance.audioCategories.Length - 1];
            for (i = 0; i < indexToRemove; ++i)
            {
                removed[i] = Instance.audioCategories[i];
            }
            for (i = indexToRemove + 1; i < Instance.audioCategories.Length; ++i)
            {
                removed[i - 1] = Instance.audioCategories[i];
            }
            Instance.audioCategories = removed;
            InvalidateCategories();
        }

        public static void AddToCategory(AudioCategory category, AudioItem audioItem)
        {
            if (category == null)
            {
                return;
            }
            category.AudioItems.Add(audioItem);
            InvalidateCategories();
        }

        public static AudioItem AddToCategory(AudioCategory category, AudioClip audioClip, string audioID)
        {
            AudioItem newAudioItem = new AudioItem();
            newAudioItem.name = audioID;
            newAudioItem.subItems = new AudioSubItem[1];
            AudioSubItem newSubItem = new AudioSubItem();
            newSubItem.clip = audioClip;
            newAudioItem.subItems[0] = newSubItem;
            AddToCategory(category, newAudioItem);
            return newAudioItem;
        }

        public static bool RemoveAudioItem(string audioID)
        {
            AudioItem toRemove = GetAudioItem(audioID);
            // Persistent items, which come from Resources or bundles, are never removed;
            // GetIndexOf can return a negative value when the item is not in its category's list.
            if (toRemove != null && !toRemove.persistent)
            {
                int index = toRemove.AudioCategory.GetIndexOf(toRemove);
                if (index < 0)
                {
                    return false;
                }
                toRemove.AudioCategory.AudioItems.RemoveAt(index);
                return true;
            }
            return false;
        }

        public static AudioItem GetAudioItem(string audioID)
        {
            Instance.ValidateCategories();
            foreach (AudioCategory category in Instance.audioCategories)
            {
                foreach (AudioItem item in category.AudioItems)
                {
                    if (item.name == audioID)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        #region Playlist Methods

        /// <summary>
        /// addToPlayedList is not read here; every track that is started is added to
        /// playlistPlayed, including tracks reached by going back.
        /// </summary>
        AudioObject PlayMusicTrackWithID(int nextTrack, float delay, bool addToPlayedList)
        {
            if (nextTrack < 0)
            {
                return null;
            }

            playlistPlayed.Add(nextTrack);

            // PlayMusic sets isPlaylistPlaying to false, so the flag is set to true again only
            // after this call returns. Until then it stays false.
            AudioObject playlistMusic = PlayMusic(musicPlaylist[nextTrack], 1, delay, 0);

            isPlaylistPlaying = true;

            if (playlistMusic != null)
            {
                playlistMusic.isCurrentPlaylistTrack = true;
                // Looping is turned off so the track ends and NotifyPlaylistTrackCompletelyPlayed
                // can move the playlist on.
                playlistMusic.audio.loop = false;
            }

            return playlistMusic;
        }
        public AudioObject PlayNextMusicOnPlaylist(float delay)
        {
            int nextTrack = GetNextMusicTrack();

            return PlayMusicTrackWithID(nextTrack, delay, true);

        }
        public AudioObject PlayPreviousMusicOnPlaylist(float delay)
        {
            int previousTrack = GetPreviousMusicTrack();

            return PlayMusicTrackWithID(previousTrack, delay, false);
        }

        void ResetLastPlayedList()
        {
            playlistPlayed.Clear();
        }

        protected int GetNextMusicTrack()
        {
            if (musicPlaylist == null || musicPlaylist.Length == 0)
            {
                return -1;
            }
            if (musicPlaylist.Length == 1)
            {
                return GetNextMusicTrackInOrder();
            }
            if (shufflePlaylist)
            {
                return GetNextMusicTrackShuffled();
            }
            else
            {
                return GetNextMusicTrackInOrder();
            }
        }

        protected int GetPreviousMusicTrack()
        {
            if (musicPlaylist == null || musicPlaylist.Length == 0)
            {
                return -1;
            }

            if (musicPlaylist.Length == 1)
            {
                return 0;
            }

            if (shufflePlaylist)
            {
                return GetPreviousMusicTrackShuffled();
            }

            return GetPreviousMusicTrackInOrder();

        }

        private int GetPreviousMusicTrackShuffled()
        {
            // so we are backtracking, get the element before last played list, 
            if (playlistPlayed.Count >= 2)
            {
                // The last entry is the track that is playing now, so the previous track is the
                // one before it. Both entries are removed because playing the previous track adds
                // it back to the list.
                int prevId = playlistPlayed[playlistPlayed.Count - 2];

                RemoveLastPlayedOnList();
                RemoveLastPlayedOnList();

                return prevId;
            }

            return -1;

        }

        private void RemoveLastPlayedOnList()
        {
            // This throws on an empty list. The callers only call it after checking that at least
            // two entries exist.
            playlistPlayed.RemoveAt(playlistPlayed.Count - 1);
        }

        int GetNextMusicTrackShuffled()
        {
            HashSet<int> exclude = new HashSet<int>();
            int playedNum = playlistPlayed.Count;
            if (loopPlaylist)
            {
                // While looping, make sure that random track selection does not rapidly repeat
                // Calculate how many items we shall be looking back
                int lookBack = Mathf.Clamp(musicPlaylist.Length / 4, 2, 10);

                // Hence, if playlist is of 5 items, we'll keep track of three played items only.
                playedNum = Mathf.Min(playedNum, Mathf.Max(1, musicPlaylist.Length - lookBack));
            }
            else if (playedNum >= musicPlaylist.Length)
            {
                return -1;
            }
            for (int i = 0; i < playedNum; i++)
            {
                exclude.Add(playlistPlayed[playlistPlayed.Count - 1 - i]);
            }

            List<int> availableChoices = new List<int>();

            for (int i = 0; i < musicPlaylist.Length; i++)
            {
                if (!exclude.Contains(i))
                {
                    availableChoices.Add(i);
                }
            }
            // Without looping, availableChoices is not empty here, because playedNum is below the
            // playlist length and only entries from the played list are excluded.
            return availableChoices[UnityEngine.Random.Range(0, availableChoices.Count)];
        }
        int GetNextMusicTrackInOrder()
        {
            if (playlistPlayed.Count == 0)
            {
                return 0;
            }

            // The next track is worked out from the last index played, so a change made to the
            // playlist during playback shifts which track follows.
            int nextTrack = playlistPlayed[playlistPlayed.Count - 1] + 1;

            if (nextTrack >= musicPlaylist.Length)
            {
                if (loopPlaylist)
                {
                    nextTrack = 0;
                }
                else
                {
                    return -1;
                }
            }

            return nextTrack;
        }
        private int GetPreviousMusicTrackInOrder()
        {
            // With fewer than two entries there is nothing to step back to, so looping jumps to
            // the last track.
            if (playlistPlayed.Count < 2)
            {
                if (loopPlaylist)
                {
                    return musicPlaylist.Length - 1;
                }
                else
                {
                    return -1;
                }
            }

            // we backtrack here ONLY in the ordered playlist cases
            // we need to track the playlist
            int prevTrack = playlistPlayed[playlistPlayed.Count - 1] - 1;

            RemoveLastPlayedOnList();
            RemoveLastPlayedOnList();

            if (prevTrack < 0)
            {
                if (loopPlaylist)
                {
                    prevTrack = musicPlaylist.Length - 1;
                }
                else
                {
                    return -1;
                }
            }

            return prevTrack;

        }
        #endregion

        /// <summary>
        /// Plays a specific audio item.
        /// </summary>
        /// <param name="audioItem">The audio item.</param>
        /// <param name="useExistingAudioObj">If set, this audio object is reused for playing the item.</param>
        /// <returns></returns>
        public AudioObject PlayAudioItem(AudioItem audioItem, float volume, Vector3 worldPosition, Transform parentObj, float delay, float startTime, bool playWithoutAudioObject, AudioObject useExistingAudioObj)
        {
            AudioObject ret = null;
            // The time is recorded before the sub item is chosen and before the volume check, so a
            // play that returns null still counts toward minTimeBetweenPlay.
            audioItem.lastPlayedTime = SystemTime;
            AudioSubItem[] subItems = ChooseSubItems(audioItem, useExistingAudioObj);
            if (subItems == null || subItems.Length == 0)
            {
                return null;
            }
            for (int i = 0; i < subItems.Length; ++i)
            {
                if (subItems[i] == null)
                {
                    continue;
                }
                // For AllSimultaneously, every sub item plays, and only the last object that
                // started is returned and tagged with the item's name.
                AudioObject newObject = PlayAudioSubItem(subItems[i], volume, worldPosition, parentObj, delay, startTime, playWithoutAudioObject, useExistingAudioObj);
                if (newObject)
                {
                    ret = newObject;
                    ret.AudioID = audioItem.name;
                    // The source's original distances are saved before being overridden, so they
                    // can be restored when the object is reused.
                    if (audioItem.overrideSourceSettings)
                    {
                        newObject.audioSource_MinDistance_Saved = newObject.audio.minDistance;
                        newObject.audioSource_MaxDistance_Saved = newObject.audio.maxDistance;
                        newObject.audio.minDistance = audioItem.sourceMinDistance;
                        newObject.audio.maxDistance = audioItem.sourceMaxDistance;
                    }
                }
            }
            return ret;
        }

        private static void UpdateSystemTime()
        {
            systemTime = Time.realtimeSinceStartup;
        }

        void Awake()
        {
            UpdateSystemTime();
            DontDestroyOnLoad(gameObject);

            // If this Object was not initialized correctly, skip the prefab validation
            if (audioObjectPrefab != null)
            {
                ValidateAudioObjectPrefab(audioObjectPrefab);
            }
            if (playlistPlayed == null)
            {
                playlistPlayed = new List<int>();
                isPlaylistPlaying = false;
            }

            for (int i = 0; i < audioCategories.Length; ++i)
            {
                // The designed volume is saved so that locks and preferences can mute a category
                // and later restore it to this value.
                audioCategories[i].InitialVolume = audioCategories[i].Volume;
            }
        }


        private void Start()
        {

            // Bundle audio is loaded each time the database updates; FlagAudioItemsAsPersistent
            // marks loaded items so the cleanup in Update keeps them.
            AssetBundleDatabase.OnUpdated += RetrieveAudioBundle;

            Preference.OnProfileLoaded += LoadMusicState;

            // These lookups depend on categories named exactly "Music", "SFX", "UI-SFX" and
            // "VoiceOvers". RefreshMusicState and RefreshSoundState use the results without a null
            // check.
            musicCategory = GetCategory("Music");

            soundCategory = GetCategory("SFX");

            UISoundCategory = GetCategory("UI-SFX");

            voiceCategory = GetCategory("VoiceOvers");

        }

        private void LoadMusicState()
        {
         // A profile with no saved value defaults music and sound to on, so the bool casts used
         // elsewhere have a value to read.
         if (!Preference.ActiveProfile.HasKey(KEY_MUSIC))
            {

                Preference.ActiveProfile.SetValue(KEY_MUSIC, true);
            }

         if (!Preference.ActiveProfile.HasKey(KEY_SOUND))
            {

                Preference.ActiveProfile.SetValue(KEY_SOUND, true);
            }

            RefreshMusicState();


            RefreshSoundState();
        }

        void Update()
        {
            UpdateSystemTime();
            // Each frame, the list of active objects is rebuilt from registered AudioObjects, so
            // playing checks only see objects from this frame's snapshot.
            activeObjects = RegisteredMonoBehaviour.GetInstances<AudioObject>();
            // remove staled audio items
            for (int i = 0; i < audioCategories.Length; ++i)
            {
                AudioCategory category = audioCategories[i];
                // The list is walked backwards so that RemoveAt does not shift items that have not
                // been checked yet. Items added at runtime that are not persistent are dropped
                // once they stop playing.
                for (int j = category.AudioItems.Count - 1; j >= 0; --j)
                {
                    if (!IsPlaying(category.AudioItems[j]) && !category.AudioItems[j].persistent)
                    {
                        category.AudioItems.RemoveAt(j);
                    }
                }
            }
        }
        #region Retrieve Bundle Functionality
        /// <summary>
        /// Retrieve Bundle Function. This function will load the bundles from the database when called.
        /// </summary>
        private void RetrieveAudioBundle()
        {
            musicDescriptors = AssetBundleDatabase.GetDescriptorsByType(AssetBundleType.Musics);
            if (musicDescriptors != null)
            {
                musicBundles = new AssetBundle[musicDescriptors.Count];
                for (int i = 0; i < musicDescriptors.Count; i++)
                {
                    musicBundles[i] = AssetBundleDatabase.GetBundleByDescriptor(musicDescriptors[i]);
                }
            }

            audioDescriptors = AssetBundleDatabase.GetDescriptorsByType(AssetBundleType.Audios);
            if (audioDescriptors != null)
            {
                audioBundles = new AssetBundle[audioDescriptors.Count];
                for (int i = 0; i < audioDescriptors.Count; i++)
                {
                    audioBundles[i] = AssetBundleDatabase.GetBundleByDescriptor(audioDescriptors[i]);
                }
            }

            // Retrieval Stage complete.

            // Attemt Audio Load
            LoadAudio();
        }

        /// <summary>
        /// LOads the audio from resources and bundles
        /// </summary>
        private void LoadAudio()
        {
            // Load Legacy Audio
            FlagAudioItemsAsPersistent(Resources.LoadAll("Audio/", typeof(AudioItem)));

            // Load Assets from Bundle
            if (audioBundles != null)
            {
                foreach (AssetBundle bundle in audioBundles)
                {
                    FlagAudioItemsAsPersistent(bundle.LoadAllAssets<AudioItem>());
                }
            }
            ValidateCategories();
        }

        private void FlagAudioItemsAsPersistent(UnityEngine.Object[] loaded)
        {
            foreach (AudioItem loadedAudioItem in loaded)
            {
                loadedAudioItem.OnLoad();
                // Persistent items survive the cleanup in Update and RemoveAudioItem.
                loadedAudioItem.persistent = true;
            }
        }
        #endregion

        bool DoesAudioItemExist(AudioItem audioItem)
        {     
            foreach (AudioCategory category in audioCategories)
            {
                foreach (AudioItem currentItem in category.AudioItems)
                {
                    if (currentItem == audioItem)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        protected void ValidateCategories()
        {
            if (!categoriesValidated)
            {
                InitializeAudioItems();
                categoriesValidated = true;
            }
        }

        protected static void InvalidateCategories()
        {
            categoriesValidated = false;
        }

        public void InitializeAudioItems()
        {
            foreach (AudioCategory category in audioCategories)
            {
                category.AnalyseAudioItems();
                if (category.audioObjectPrefab)
                {
                    ValidateAudioObjectPrefab(category.audioObjectPrefab);
                }
            }
        }

        protected static AudioSubItem[] ChooseSubItems(AudioItem audioItem, AudioObject useExistingAudioObj)
        {
            return ChooseSubItems(audioItem, audioItem.pickMode, useExistingAudioObj);
        }

        /// <summary>
        /// Callers must pass an item with at least one sub item and a pick mode other than
        /// Disabled, or indexing the result throws.
        /// </summary>
        internal static AudioSubItem ChooseSingleSubItem(AudioItem audioItem, AudioPickSubItemMode pickMode, AudioObject useExistingAudioObj)
        {
            var subItems = ChooseSubItems(audioItem, pickMode, useExistingAudioObj);
            return subItems[0];
        }

        protected static AudioSubItem[] ChooseSubItems(AudioItem audioItem, AudioPickSubItemMode pickMode, AudioObject useExistingAudioObj)
        {
            if (audioItem.subItems == null)
            {
                return null;
            }
            int arrayLength = audioItem.subItems.Length;
            if (arrayLength == 0)
            {
                return null;
            }
            int ret = 0;

            int lastChosen;
            // ReferenceEquals is used instead of the == operator because Unity's overloaded ==
            // reports a destroyed object as null; the per-object index is still wanted while the
            // object exists in managed memory.
            if (!ReferenceEquals(useExistingAudioObj, null)) //REMARK:  on purpose, object might not yet be destroyed or gameObject might not exist
                lastChosen = useExistingAudioObj.lastChosenSubItemIndex;
            else
                lastChosen = audioItem.lastChosen;

            // With a single sub item, ret stays 0 whatever the pick mode, including Disabled.
            if (arrayLength > 1)
            {
                switch (pickMode)
                {
                    case AudioPickSubItemMode.Disabled:
                        return null;
                    case AudioPickSubItemMode.Sequence:
                        // Sequence wraps around. Example: 3 sub items and lastChosen 2 gives (2 +
                        // 1) % 3 = 0. A first call with lastChosen -1 gives 0.
                        ret = (lastChosen + 1) % arrayLength;
                        break;
                    case AudioPickSubItemMode.SequenceWithRandomStart:
                        // A lastChosen of -1 marks that nothing has been chosen yet, so only the
                        // first pick is random and later picks step in order.
                        if (lastChosen == -1)
                        {
                            ret = UnityEngine.Random.Range(0, arrayLength);
                        }
                        else
                        {
                            ret = (lastChosen + 1) % arrayLength;
                        }
                        break;
                    case AudioPickSubItemMode.Random:
                        ret = ChooseRandomSubitem(audioItem, true, lastChosen);
                        break;
                    case AudioPickSubItemMode.RandomNotSameTwice:
                        ret = ChooseRandomSubitem(audioItem, false, lastChosen);
                        break;
                    // All sub items are returned together, and the early return means lastChosen
                    // is not updated in this mode.
                    case AudioPickSubItemMode.AllSimultaneously:
                        var subItems = new AudioSubItem[arrayLength];
                        for (int i = 0; i < arrayLength; ++i)
                        {
                            subItems[i] = audioItem.subItems[i];
                        }
                        return subItems;
                    // Each call to ChooseSingleSubItem records its own pick, so the second call
                    // avoids the first one's choice through RandomNotSameTwice when there are more
                    // than two sub items.
                    case AudioPickSubItemMode.TwoSimultaneously:
                        var subItems2 = new AudioSubItem[2];
                        subItems2[0] = ChooseSingleSubItem(audioItem, AudioPickSubItemMode.RandomNotSameTwice, useExistingAudioObj);
                        subItems2[1] = ChooseSingleSubItem(audioItem, AudioPickSubItemMode.RandomNotSameTwice, useExistingAudioObj);
                        return subItems2;
                }
            }

            // The choice is stored on the reused object when there is one, so each object keeps
            // its own sequence; otherwise it is stored on the item and shared by all plays of it.
            if (!ReferenceEquals(useExistingAudioObj, null))//REMARK:  on purpose, object might not yet be destroyed or gameObject might not exist
                useExistingAudioObj.lastChosenSubItemIndex = ret;
            else
                audioItem.lastChosen = ret;

            var chosen = new AudioSubItem[1];
            chosen[0] = audioItem.subItems[ret];
            return chosen;
        }



        static int ChooseRandomSubitem(AudioItem audioItem, bool allowSameElementTwiceInRow, int lastChosen)
        {
            // The draw is weighted by each sub item's probability. Example: probabilities 1, 2 and
            // 1 give a total of 4; a draw of 2.5 passes 1 and then reaches 3 at index 1.
            float probabilityTotal = audioItem.TotalProbability;
            // To prevent a repeat, the last pick's weight is taken out of the total so the draw
            // range matches the remaining candidates.
            if (!allowSameElementTwiceInRow && lastChosen >= 0)
            {
                probabilityTotal -= audioItem.subItems[lastChosen].probability;
            }
            float rand = UnityEngine.Random.Range(0.0f, probabilityTotal);
            int i;
            float current = 0.0f;
            for (i = 0; i < audioItem.subItems.Length; ++i)
            {
                // Sub items with a negative probability never add weight and can never be chosen
                // by the loop.
                if (audioItem.subItems[i].probability < 0)
                {
                    continue;
                }
                if (!allowSameElementTwiceInRow && i == lastChosen)
                {
                    continue;
                }
                current += audioItem.subItems[i].probability;
                if (current >= rand)
                {
                    return i;
                }
            }
            // This is the fallback when rounding or the weights leave the draw above every running
            // total.
            return 0;
        }

        public AudioObject PlayAudioSubItem(AudioSubItem subItem, float volume, Vector3 worldPosition, Transform parentObj, float delay, float startTime, bool playWithoutAudioObject, AudioObject useExistingAudioObj)
        {
            // A sub item of type Item recurses into Play with the nested item, so it goes through
            // that item's own rate limit and instance cap.
            AudioItem item = subItem.item;
            switch (subItem.subItemType)
            {
                case AudioSubItemType.Item:
                    return Play(subItem.audioItem, volume, worldPosition, parentObj, delay, startTime, playWithoutAudioObject);
                case AudioSubItemType.Clip:
                default:
                    break;
            }
            if (subItem.clip == null)
            {
                return null;
            }
            AudioCategory category = item.AudioCategory;
            // Example: a sub item volume of 0.8, an item volume of 0.5 and a call volume of 1 give
            // 0.4 before the random offset and before the category volume is applied.
            float vol = subItem.volume * item.volume * volume;
            if (subItem.randomVolume != 0)
            {
                vol += UnityEngine.Random.Range(-subItem.randomVolume, subItem.randomVolume);
                // The random offset can push the volume outside the 0 to 1 range, so it is clamped
                // back, but only when a random volume is set.
                vol = Mathf.Clamp01(vol);
            }
            float finalVolume = vol * category.VolumeTotal;
            // Unless playWithZeroVolume is set, silent sounds do not take an object, so a zero
            // category volume or a zero global volume makes every play return null.
            if (!playWithZeroVolume)
            if (finalVolume <= 0 || Volume <= 0 )
            {
                return null;
            }
            GameObject newObject;

            //if no-prefab in the particular category, uses the global prefab (the audio asset bundle should be always contain one)
            GameObject tmpAudioObjectPrefab;
            if (category.audioObjectPrefab != null)
                tmpAudioObjectPrefab = category.audioObjectPrefab;
            else
                tmpAudioObjectPrefab = audioObjectPrefab;


            // A one-shot plays on the prefab's own AudioSource and returns null, so callers get no
            // handle to stop, pause or fade it.
            if (playWithoutAudioObject)
            {
                tmpAudioObjectPrefab.GetComponent<AudioSource>().PlayOneShot(subItem.localisedClip, AudioObject.TransformVolume(finalVolume));
                return null;
            }
            AudioObject script;
            if (useExistingAudioObj == null)
            {
                // Items that are not destroyed on load bypass the pool and are kept across scene
                // loads.
                if (item.destroyOnLoad)
                {
                    if (pooledAudioObjects)
                    {
                        newObject = ObjectPoolController.Instantiate(tmpAudioObjectPrefab, worldPosition, Quaternion.identity);
                    }
                    else
                    {
                        newObject = ObjectPoolController.InstantiateWithoutPool(tmpAudioObjectPrefab, worldPosition, Quaternion.identity);
                    }
                }
                else
                {
                    newObject = ObjectPoolController.InstantiateWithoutPool(tmpAudioObjectPrefab, worldPosition, Quaternion.identity);
                    DontDestroyOnLoad(newObject);
                }
                if (parentObj)
                {
                    newObject.transform.parent = parentObj;
                }
                script = newObject.gameObject.GetComponent<AudioObject>();
            }
            else
            {
                newObject = useExistingAudioObj.gameObject;
                script = useExistingAudioObj;
            }
            script.SubItem = subItem;
            script.stopClipAtTime = subItem.clipStopTime;
            script.startClipAtTime = subItem.clipStartTime;
            // A fresh object starts its sequence from the item's last pick; a reused object keeps
            // its own index.
            if (ReferenceEquals(useExistingAudioObj, null))
            {
                script.lastChosenSubItemIndex = item.lastChosen;
            }
            if (item.loopMode == AudioLoopMode.LoopSequenceGapless)
            {
                script.CreateGaplessAudioClipTransition(subItem);
            }
            else
            {
                script.audio.clip = subItem.localisedClip;
            }
            script.audio.pitch = AudioObject.TransformPitch(subItem.pitchShift);
            script.audio.panStereo = subItem.pan2D;
            script.audio.spatialBlend = subItem.spatialBlend;
            if (subItem.randomStartPosition)
            {
                startTime = UnityEngine.Random.Range(0, script.ClipLength);
            }
            // The start offset is counted from the sub item's clip start time. With
            // randomStartPosition set, any offset passed by the caller is replaced.
            script.audio.time = startTime + subItem.clipStartTime;
            script.audio.loop = (item.loopMode == AudioLoopMode.LoopSubItem
                                || item.loopMode == AudioLoopMode.LoopSequenceGapless);
            script.volumeExcludingCategory = vol;
            script.volumeFromScriptCall = volume;
            script.Category = category;
            // Volume is applied only after the category is set, because the category's volume is
            // part of the result.
            script.ApplyVolume();
            if (subItem.randomPitch != 0)
            {
                script.audio.pitch *= AudioObject.TransformPitch(UnityEngine.Random.Range(-subItem.randomPitch, subItem.randomPitch));
            }
            if (subItem.randomDelay > 0)
            {
                delay += UnityEngine.Random.Range(0, subItem.randomDelay);
            }
            // The three delays add together. Example: a call delay of 1, a sub item delay of 0.5
            // and an item delay of 0.25 start playback after 1.75 seconds.
            script.Play(delay + subItem.delay + item.delay);
			if (subItem.fadeIn > 0) { script.FadeIn(subItem.fadeIn); }
            return script;
        }

        
        
        #region Private
        internal void NotifyPlaylistTrackCompletelyPlayed(AudioObject audioObject)
        {
            audioObject.isCurrentPlaylistTrack = false;

            if (IsPlaylistPlaying() && CurrentMusic == audioObject)
            {
                // A null result means the playlist has ended or the next track could not start, so
                // playlist mode is turned off.
                if (this.PlayNextMusicOnPlaylist(delayBetweenPlaylistTracks) == null)
                {
                    isPlaylistPlaying = false;
                }
            }
        }

        private void ValidateAudioObjectPrefab(GameObject audioPrefab)
        {
            // Prefabs are preloaded into the pool only when pooling is enabled and the prefab has
            // a PoolableObject component.
            if (pooledAudioObjects && audioPrefab.GetComponent<PoolableObject>() != null)
            {
                ObjectPoolController.Preload(audioPrefab);
            }
        }
        #endregion
    }
}
