// Stand-in for the Unity engine's UI (UnityEngine.UI.ToggleGroup): see UnityEngine/Object.cs.
using System.Linq;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        /// <summary>
        /// The group's toggles are those that name it, wherever they are in the scene.
        /// </summary>
        internal void TurnOthersOff(Toggle on)
        {
            foreach (GameObject go in EngineHost.objects)
            {
                foreach (Toggle t in go.components.OfType<Toggle>())
                {
                    if (t != on && t.group == this)
                        t.SetOff();
                }
            }
        }
    }
}
