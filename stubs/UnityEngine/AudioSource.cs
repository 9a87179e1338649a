// Stand-in for the Unity engine's AudioSource: not Unity and no sound device; it plays a clip
// in simulated time only.
namespace UnityEngine
{
    /// <summary>
    /// Plays a clip: while playing, time advances by the frame's seconds times pitch.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;

        public float volume = 1, pitch = 1, panStereo, spatialBlend, time;

        public float minDistance = 1, maxDistance = 500;

        public bool loop;

        private bool paused;

        /// <summary>
        /// The clip and volume scale that PlayOneShot was last asked to play.
        /// </summary>
        public AudioClip lastOneShotClip;

        public float lastOneShotVolume;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= paused;
            paused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            paused = false;
            time = 0;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastOneShotClip = clip;
            lastOneShotVolume = volumeScale;
        }

        internal void Advance(float seconds)
        {
            if (!isPlaying || clip == null)
            {
                return;
            }
            time += seconds * pitch;
            if (time < clip.length)
            {
                return;
            }
            if (loop)
            {
                time %= clip.length;
            }
            else
            {
                Stop();
            }
        }
    }
}
