// Stand-in for the Unity engine (UnityEngine.Behaviour): see Object.cs.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b == null)
                    return;
                if (value && gameObject.activeInHierarchy)
                    b.Activate();
                else if (!value)
                    b.Deactivate();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && gameObject.activeInHierarchy; }
        }
    }
}
