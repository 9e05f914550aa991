// Stand-in for the Unity engine (UnityEngine.Coroutine): see Object.cs.
using System.Collections;

namespace UnityEngine
{
    public class Coroutine
    {
        internal readonly IEnumerator routine;
        internal int frame;
        internal float resumeTime;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }
    }
}
