// Stand-in for the Unity engine (UnityEngine.Rigidbody): see Object.cs.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }
}
