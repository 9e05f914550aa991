using UnityEngine;

/// <summary>
/// The tuning screen: its tune categories.
/// </summary>
public class TuneCar : MonoBehaviour
{
    public TuneType[] tuneType;
}
