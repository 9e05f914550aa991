using UnityEngine;

/// <summary>
/// A map of the game; kroki is its outline picture.
/// </summary>
[System.Serializable]
public class MapInfo
{
    public Sprite kroki;
}
