using UnityEngine;

/// <summary>
/// A tune category.
/// </summary>
public class TuneType : MonoBehaviour
{
    public enum tuneTypeEnum { Engine, Turbo, Tires, Brakes, Nitro }
    public tuneTypeEnum tuneType;
}
