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
            foreach (MonoBehaviour b in Live())
            {
                if (!b.started && b.live)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            Run("FixedUpdate");
            Run("Update");
            foreach (MonoBehaviour b in Live())
                b.ResumeCoroutines();
            Run("LateUpdate");
        }

        /// <summary>
        /// Destroys every object of the loaded scene, as the engine does when it loads another.
        /// </summary>
        public static void UnloadScene()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
                Object.Destroy(go);
        }

        static void Run(string message)
        {
            foreach (MonoBehaviour b in Live())
            {
                if (b.live && b.started)
                    b.Send(message);
            }
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }
    }
}
