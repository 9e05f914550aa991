// Stand-in for the Unity engine's player loop: what the host calls in place of the engine. Not part
// of Unity's API.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int frameCount;

        /// <summary>
        /// One frame: Start, FixedUpdate, Update, coroutines, then LateUpdate on live behaviours.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.time += Time.deltaTime;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && b.live)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            Run(behaviours, "FixedUpdate");
            Run(behaviours, "Update");
            foreach (MonoBehaviour b in behaviours)
                b.ResumeCoroutines();
            Run(behaviours, "LateUpdate");
        }

        /// <summary>
        /// Destroys every object of the loaded scene, as the engine does when it loads another.
        /// </summary>
        public static void UnloadScene()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
                Object.Destroy(go);
        }

        static void Run(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.live && b.started)
                    b.Send(message);
            }
        }
    }
}
