// Stand-in for the Unity engine (UnityEngine.Time): see Object.cs.
namespace UnityEngine
{
    /// <summary>
    /// The host sets deltaTime; each EngineHost.Frame adds it to time.
    /// </summary>
    public static class Time
    {
        public static float time;
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
    }
}
