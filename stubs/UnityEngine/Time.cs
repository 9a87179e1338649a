// Stand-in for the Unity engine's Time: not Unity; the time is simulated by Engine.Step.
namespace UnityEngine
{
    /// <summary>
    /// The simulated time.
    /// </summary>
    public static class Time
    {
        public static float realtimeSinceStartup { get; internal set; }

        public static float deltaTime { get; internal set; }
    }
}
