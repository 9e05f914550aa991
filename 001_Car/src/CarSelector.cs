using UnityEngine;

/// <summary>
/// Shows one of the cars below it at a time; _car is the car shown.
/// </summary>
public class CarSelector : MonoBehaviour
{
    public GameObject _car;

    public void GoToCar(int carIndex)
    {
        int i = 0;
        foreach (Transform car in transform)
        {
            car.gameObject.SetActive(i == carIndex);
            if (i == carIndex)
                _car = car.gameObject;
            i++;
        }
        EventManager.CarLoaded(_car);
    }
}
