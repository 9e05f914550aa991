// Stand-in for the Unity engine's UI (UnityEngine.UI.Text): see UnityEngine/Object.cs.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }
}
