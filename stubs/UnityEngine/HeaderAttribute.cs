// Stand-in for the Unity engine (UnityEngine.HeaderAttribute): see Object.cs.
namespace UnityEngine
{
    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
