// Stand-in for the Unity engine's UI (UnityEngine.UI.ScrollRect): see UnityEngine/Object.cs.
namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// 0 at the start of the content, 1 at its end.
        /// </summary>
        public float horizontalNormalizedPosition;
    }
}
