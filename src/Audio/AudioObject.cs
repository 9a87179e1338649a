namespace Audio
{
    using UnityEngine;

    /// <summary>
    /// On the AudioObject prefab, beside an AudioSource: plays one sub item after its delay, fades
    /// it in and out, and goes back to its pool once it has ended or is stopped.
    /// </summary>
    public class AudioObject : RegisteredMonoBehaviour
    {
        public AudioSource audio;

        public int lastChosenSubItemIndex = -1;

        /// <summary>
        /// Where the clip starts and, when above 0, stops, in seconds.
        /// </summary>
        public float startClipAtTime, stopClipAtTime;

        public float volumeExcludingCategory, volumeFromScriptCall = 1;

        public bool isCurrentPlaylistTrack;

        /// <summary>
        /// The source's distances before the item overrode them; negative when not overridden.
        /// </summary>
        public float audioSource_MinDistance_Saved = -1, audioSource_MaxDistance_Saved = -1;

        private AudioSubItem subItem;

        private bool playing, paused, started;

        private float delayLeft, fadeInLength, fadeInTime, fadeOutLength, fadeOutTime, lastAudioTime;

        /// <summary>
        /// The sub item that plays; setting it names the object after its clip.
        /// </summary>
        public AudioSubItem SubItem
        {
            get { return subItem; }
            set
            {
                subItem = value;
                name = value.localisedClip.name;
            }
        }

        public AudioItem AudioItem
        {
            get { return subItem != null ? subItem.item : null; }
        }

        public string AudioID { get; set; }

        public AudioCategory Category { get; set; }

        /// <summary>
        /// AudioManager.SystemTime when the object was asked to play.
        /// </summary>
        public double StartedPlayingAtTime { get; private set; }

        /// <summary>
        /// From the play until it ends or is stopped, paused included.
        /// </summary>
        public bool IsPlaying
        {
            get { return playing; }
        }

        public bool IsPaused
        {
            get { return paused; }
        }

        public bool IsFadingOut
        {
            get { return fadeOutLength > 0; }
        }

        /// <summary>
        /// The position in the clip, from startClipAtTime.
        /// </summary>
        public float AudioTime
        {
            get { return audio.time - startClipAtTime; }
            set
            {
                audio.time = value + startClipAtTime;
                lastAudioTime = audio.time;
            }
        }

        /// <summary>
        /// The length played, from startClipAtTime to stopClipAtTime when set, else to the clip's end.
        /// </summary>
        public float ClipLength
        {
            get { return (stopClipAtTime > 0 ? stopClipAtTime : audio.clip.length) - startClipAtTime; }
        }

        private float FadeVolume
        {
            get
            {
                return (fadeInLength > 0 ? Mathf.Clamp01(fadeInTime / fadeInLength) : 1)
                    * (fadeOutLength > 0 ? 1 - Mathf.Clamp01(fadeOutTime / fadeOutLength) : 1);
            }
        }

        public static float TransformVolume(float volume)
        {
            return Mathf.Clamp01(volume);
        }

        /// <summary>
        /// The pitch factor of a shift in semitones.
        /// </summary>
        public static float TransformPitch(float semitones)
        {
            return Mathf.Pow(2, semitones / 12);
        }

        private void Awake()
        {
            audio = GetComponent<AudioSource>();
        }

        /// <summary>
        /// Starts playing after delay seconds.
        /// </summary>
        public void Play(float delay)
        {
            StartedPlayingAtTime = AudioManager.SystemTime;
            playing = true;
            paused = false;
            delayLeft = delay;
            lastAudioTime = audio.time;
            if (delay <= 0)
            {
                started = true;
                audio.Play();
            }
        }

        /// <summary>
        /// Resumes a paused object.
        /// </summary>
        public void Play()
        {
            paused = false;
            audio.UnPause();
        }

        public void Pause()
        {
            paused = true;
            audio.Pause();
        }

        /// <summary>
        /// Stops now.
        /// </summary>
        public void Stop()
        {
            if (playing)
            {
                Finish(false);
            }
        }

        /// <summary>
        /// Fades to silence over fadeOut seconds, then stops; zero or negative stops now.
        /// </summary>
        public void Stop(float fadeOut)
        {
            if (fadeOut <= 0 || !started)
            {
                Stop();
            }
            else if (!IsFadingOut)
            {
                fadeOutLength = fadeOut;
                fadeOutTime = 0;
            }
        }

        /// <summary>
        /// Fades from silence to its volume over fadeIn seconds.
        /// </summary>
        public void FadeIn(float fadeIn)
        {
            fadeInLength = fadeIn;
            fadeInTime = 0;
            ApplyVolume();
        }

        public void ApplyVolume()
        {
            audio.volume = TransformVolume(volumeExcludingCategory * Category.VolumeTotal * AudioManager.Instance.Volume * FadeVolume);
        }

        /// <summary>
        /// Plays the sub item's clip; each time a clip comes round, the next sub item goes on at once.
        /// </summary>
        public void CreateGaplessAudioClipTransition(AudioSubItem subItem)
        {
            audio.clip = subItem.localisedClip;
        }

        private void Update()
        {
            if (!playing || paused)
            {
                return;
            }
            if (!started)
            {
                delayLeft -= Time.deltaTime;
                if (delayLeft <= 0)
                {
                    started = true;
                    audio.Play();
                }
                return;
            }
            if (fadeInLength > 0 || fadeOutLength > 0)
            {
                fadeInTime += Time.deltaTime;
                fadeOutTime += Time.deltaTime;
                ApplyVolume();
                if (fadeOutLength > 0 && fadeOutTime >= fadeOutLength)
                {
                    Finish(false);
                    return;
                }
            }
            if (audio.time < lastAudioTime && AudioItem.loopMode == AudioLoopMode.LoopSequenceGapless)
            {
                SubItem = AudioManager.ChooseSingleSubItem(AudioItem, AudioItem.pickMode, this);
                CreateGaplessAudioClipTransition(subItem);
            }
            lastAudioTime = audio.time;
            if (!audio.isPlaying || (stopClipAtTime > 0 && audio.time >= stopClipAtTime))
            {
                Finish(true);
            }
        }

        private void Finish(bool completed)
        {
            playing = false;
            paused = false;
            started = false;
            fadeInLength = 0;
            fadeOutLength = 0;
            audio.Stop();
            if (audioSource_MinDistance_Saved >= 0)
            {
                audio.minDistance = audioSource_MinDistance_Saved;
                audio.maxDistance = audioSource_MaxDistance_Saved;
                audioSource_MinDistance_Saved = -1;
                audioSource_MaxDistance_Saved = -1;
            }
            if (completed && isCurrentPlaylistTrack)
            {
                AudioManager.Instance.NotifyPlaylistTrackCompletelyPlayed(this);
            }
            isCurrentPlaylistTrack = false;
            ObjectPoolController.Destroy(gameObject);
        }
    }
}
