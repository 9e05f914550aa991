// Stand-in for the Unity engine (UnityEngine.Behaviour): see Object.cs.
namespace UnityEngine
{
    public class Behaviour : Component
    {
    }
}
