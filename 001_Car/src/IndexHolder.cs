using UnityEngine;

/// <summary>
/// The index that a button stands for.
/// </summary>
public class IndexHolder : MonoBehaviour
{
    public int index;
}
