// Stand-in for the Unity engine (UnityEngine.Collider): see Object.cs.
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}
