// Stand-in for the Unity engine's UI (UnityEngine.UI.Selectable): see UnityEngine/Object.cs.
namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }
}
