using UnityEngine;

/// <summary>
/// The pilot level that unlocks an item.
/// </summary>
[System.Serializable]
public class Prerequirement
{
    public int UnlockAtLevel;

    public bool IsItemLockedAtCurrentPilotLevel(int level)
    {
        return PlayerPrefs.GetInt("PilotLevel", 1) < level;
    }
}
