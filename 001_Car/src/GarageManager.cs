using UnityEngine;

/// <summary>
/// What the menu chose for this race.
/// </summary>
public class GarageManager : MonoBehaviour
{
    public static GarageManager Instance;
    public MiniMapCoordinates miniMapCoordinates;
    public MapInfo selectedMapInfoForGameOver;

    void Awake()
    {
        Instance = this;
    }
}
