// Stand-in for the vehicle physics asset's CarControl: only the field that the project's scripts use.
using UnityEngine;

public class CarControl : MonoBehaviour
{
    public WheelFriction SidewaysWheelFriction = new WheelFriction();

    [System.Serializable]
    public class WheelFriction
    {
        public float drift;
    }
}
