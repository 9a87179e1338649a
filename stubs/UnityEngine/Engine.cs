// Stand-in for the host's part of the Unity engine: not a Unity API. The frame loop, with
// simulated time, so that a run repeats exactly.
namespace UnityEngine
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The scene's objects and the frame loop.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        internal static readonly List<Object> pendingDestroy = new List<Object>();

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal static int frame;

        /// <summary>
        /// One frame: time moves on by that many seconds, playing AudioSources advance, active
        /// behaviours get Start and Update, coroutines resume, then the Destroy calls are done.
        /// </summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds;
            Time.realtimeSinceStartup += seconds;
            GameObject[] active = objects.Where(o => o.activeInHierarchy).ToArray();
            foreach (AudioSource source in active.SelectMany(o => o.components).OfType<AudioSource>())
            {
                source.Advance(seconds);
            }
            foreach (MonoBehaviour behaviour in active.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour || !behaviour.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.Resume())
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (Object o in pendingDestroy.ToArray())
            {
                DestroyNow(o);
            }
            pendingDestroy.Clear();
        }

        /// <summary>
        /// Unloads everything, as quitting does: every object is destroyed and every asset dropped.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray())
            {
                DestroyNow(o);
            }
            pendingDestroy.Clear();
            coroutines.Clear();
            Resources.assets.Clear();
        }

        private static void DestroyNow(Object o)
        {
            GameObject gameObject = o as GameObject;
            if (!o || gameObject == null)
            {
                return;
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            if (gameObject.activeInHierarchy)
            {
                gameObject.SetBehavioursEnabled(false);
            }
            gameObject.transform.parent = null;
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            objects.Remove(gameObject);
        }
    }
}
