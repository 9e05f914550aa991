/// <summary>
/// Where the map picture sits on the minimap, and its size.
/// </summary>
[System.Serializable]
public class MiniMapCoordinates
{
    public float x, y, rotation, width, height;
}
