// Stand-in for the Unity engine's WaitForSeconds: not Unity, only what the project calls.
namespace UnityEngine
{
    /// <summary>
    /// Yielded by a coroutine to wait that many simulated seconds.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
