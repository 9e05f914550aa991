// Stand-in for the Unity engine (UnityEngine.Sprite): see Object.cs.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
