// Stand-in for the Realistic Car Controller asset (RCCDashboardInputs): only the fields that the project's scripts use.
using UnityEngine;
using UnityEngine.UI;

public class RCCDashboardInputs : MonoBehaviour
{
    public Slider NitroSliderUI;
}
