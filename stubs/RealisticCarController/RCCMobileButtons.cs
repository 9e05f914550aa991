// Stand-in for the Realistic Car Controller asset (RCCMobileButtons): only the fields that the project's scripts use.
using UnityEngine;

public class RCCMobileButtons : MonoBehaviour
{
    public GameObject gasButton, brakeButton, leftButton, rightButton, boostButton;
}
