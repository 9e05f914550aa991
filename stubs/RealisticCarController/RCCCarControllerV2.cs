// Stand-in for the Realistic Car Controller asset (RCCCarControllerV2): only the fields that the project's scripts use.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool mobileController;
    public bool nitroAvailable;
    public float speedToShow;
}
