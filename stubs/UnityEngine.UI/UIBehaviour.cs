// Stand-in for the Unity engine's UI (UnityEngine.UI.UIBehaviour): see UnityEngine/Object.cs.
namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour
    {
        public bool IsActive()
        {
            return gameObject.activeInHierarchy;
        }
    }
}
