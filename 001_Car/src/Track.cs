/// <summary>
/// A track of a world.
/// </summary>
[System.Serializable]
public class Track
{
    public string trackName;
}
