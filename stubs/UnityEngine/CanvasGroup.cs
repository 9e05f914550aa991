// Stand-in for the Unity engine (UnityEngine.CanvasGroup): see Object.cs.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
