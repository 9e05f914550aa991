// Stand-in for the Unity engine's UI (UnityEngine.UI.Image): see UnityEngine/Object.cs.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
    }
}
