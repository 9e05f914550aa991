using UnityEngine;

/// <summary>
/// The player's progress, saved in PlayerPrefs.
/// </summary>
public class GameProgress : MonoBehaviour
{
    public static GameProgress Instance;

    public int AllEarnedStars
    {
        get { return PlayerPrefs.GetInt("AllEarnedStars", 0); }
    }

    void Awake()
    {
        Instance = this;
    }
}
