// Stand-in for the Unity engine's UI (UnityEngine.UI.Graphic): see UnityEngine/Object.cs.
namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }
}
