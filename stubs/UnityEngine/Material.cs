// Stand-in for the Unity engine (UnityEngine.Material): see Object.cs.
namespace UnityEngine
{
    public class Material : Object
    {
    }
}
