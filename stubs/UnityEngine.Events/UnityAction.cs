// Stand-in for the Unity engine (UnityEngine.Events.UnityAction): see UnityEngine/Object.cs.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
