// Stand-in for the Unity engine's UI (UnityEngine.UI.Slider): see UnityEngine/Object.cs.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        float sliderValue;
        public RectTransform fillRect;

        /// <summary>
        /// Kept within 0..1.
        /// </summary>
        public float value
        {
            get { return sliderValue; }
            set { sliderValue = Mathf.Clamp(value, 0f, 1f); }
        }
    }
}
