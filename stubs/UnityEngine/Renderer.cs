// Stand-in for the Unity engine (UnityEngine.Renderer): see Object.cs.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material;
    }
}
