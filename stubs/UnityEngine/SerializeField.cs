// Stand-in for the Unity engine (UnityEngine.SerializeField): see Object.cs.
namespace UnityEngine
{
    public class SerializeField : System.Attribute
    {
    }
}
