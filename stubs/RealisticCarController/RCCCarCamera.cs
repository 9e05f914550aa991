// Stand-in for the Realistic Car Controller asset (RCCCarCamera): only the fields that the project's scripts use.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public bool nitroOn;
}
