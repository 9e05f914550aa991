// Stand-in for the Unity engine's UI (UnityEngine.UI.Toggle): see UnityEngine/Object.cs.
namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        bool on;
        ToggleGroup toggleGroup;

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                toggleGroup = value;
                if (on && value != null)
                    value.TurnOthersOff(this);
            }
        }

        /// <summary>
        /// No onValueChanged event fires here, unlike in Unity's Toggle, which notifies its
        /// listeners.
        /// </summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                on = value;
                if (value && toggleGroup != null)
                    toggleGroup.TurnOthersOff(this);
            }
        }

        internal void SetOff()
        {
            on = false;
        }
    }
}
