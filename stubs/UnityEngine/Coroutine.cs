// Stand-in for the Unity engine's Coroutine: not Unity, only what the project calls.
namespace UnityEngine
{
    using System.Collections;

    /// <summary>
    /// A routine that a behaviour runs over frames.
    /// </summary>
    public class Coroutine
    {
        private readonly MonoBehaviour owner;

        private readonly IEnumerator routine;

        private float resumeTime;

        private int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// Runs the routine to its next yield once its wait is over; false once it has ended.
        /// </summary>
        internal bool Resume()
        {
            if (!owner)
            {
                return false;
            }
            if (Engine.frame < resumeFrame || Time.realtimeSinceStartup < resumeTime)
            {
                return true;
            }
            if (!routine.MoveNext())
            {
                return false;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeTime = wait != null ? Time.realtimeSinceStartup + wait.seconds : 0;
            resumeFrame = wait != null ? 0 : Engine.frame + 1;
            if (!Engine.coroutines.Contains(this))
            {
                Engine.coroutines.Add(this);
            }
            return true;
        }
    }
}
