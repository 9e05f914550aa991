// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): see Object.cs. Messages such as Awake
// or OnTriggerEnter are found by name, private ones too; an exception thrown from one is logged.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Sends engine messages by reflection and runs coroutines. Each coroutine takes its first step
    /// when started, and later steps come from EngineHost.Frame after Update.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        List<Coroutine> coroutines = new List<Coroutine>();

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            coroutines.Remove(routine);
        }

        internal void ResumeCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (coroutines.Contains(c) && EngineHost.frameCount > c.frame && Time.time >= c.resumeTime)
                    Step(c);
            }
        }

        void Step(Coroutine c)
        {
            c.frame = EngineHost.frameCount;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds waits one frame, a nested Coroutine
            // included, unlike Unity, where yielding a Coroutine waits until that coroutine has
            // finished.
            c.resumeTime = wait != null ? Time.time + wait.seconds : 0f;
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (!live && gameObject.activeInHierarchy)
            {
                live = true;
                Send("OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (!gameObject.activeInHierarchy)
                coroutines.Clear();
            if (live)
            {
                live = false;
                Send("OnDisable");
            }
        }

        internal void Send(string message, params object[] args)
        {
            for (System.Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                if (m == null)
                    continue;
                try
                {
                    m.Invoke(this, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError(e.InnerException);
                }
                return;
            }
        }

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.awoken = copy.started = copy.live = false;
            copy.coroutines = new List<Coroutine>();
            return copy;
        }
    }
}
