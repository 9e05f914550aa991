using UnityEngine;

/// <summary>
/// The race clock.
/// </summary>
public class Timer : MonoBehaviour
{
    public float currentTime;

    public void setCurrentTime(float time)
    {
        currentTime = time;
    }
}
