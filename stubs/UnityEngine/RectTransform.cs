// Stand-in for the Unity engine (UnityEngine.RectTransform): see Object.cs. The rect is centred on
// its pivot and as large as sizeDelta.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }
    }
}
