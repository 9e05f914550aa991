using UnityEngine;

/// <summary>
/// Holds the car being raced.
/// </summary>
public class CarMain : MonoBehaviour
{
    public GameObject selectedCar;

    public GameObject getSelectedCar()
    {
        return selectedCar;
    }
}
