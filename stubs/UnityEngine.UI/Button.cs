// Stand-in for the Unity engine's UI (UnityEngine.UI.Button): see UnityEngine/Object.cs.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// A press is onClick.Invoke().
    /// </summary>
    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
