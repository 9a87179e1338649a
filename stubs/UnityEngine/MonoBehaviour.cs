// Stand-in for the Unity engine's MonoBehaviour: not Unity, only what the project calls.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Reflection;

    /// <summary>
    /// A scripted component. The engine calls its Awake, OnEnable, Start, Update and OnDisable.
    /// </summary>
    public class MonoBehaviour : Component
    {
        private bool awoken;

        internal bool started;

        /// <summary>
        /// Runs the routine to its first yield now, and on from there in the frame loop.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            coroutine.Resume();
            return coroutine;
        }

        internal void ResetLifecycle()
        {
            awoken = false;
            started = false;
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        internal void Call(string methodName)
        {
            Find(GetType(), methodName)?.Invoke(this, null);
        }

        /// <summary>
        /// The method of that name, private or not, on the class or its nearest base class.
        /// </summary>
        internal static MethodInfo Find(Type type, string methodName, params Type[] parameters)
        {
            for (; type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }
    }
}
