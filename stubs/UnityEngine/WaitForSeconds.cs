// Stand-in for the Unity engine (UnityEngine.WaitForSeconds): see Object.cs.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
