using UnityEngine;

/// <summary>
/// The player car's lap clock: time counts the seconds since StartDriving until stopDriving.
/// </summary>
public class carController : MonoBehaviour
{
    public float time;
    bool driving;

    public void StartDriving()
    {
        time = 0;
        driving = true;
    }

    public void stopDriving()
    {
        driving = false;
    }

    void Update()
    {
        if (driving)
            time += Time.deltaTime;
    }
}
