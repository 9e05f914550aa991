using System.Collections.Generic;

/// <summary>
/// A world: its tracks, and the stars that unlock it.
/// </summary>
[System.Serializable]
public class World
{
    public string worldName;
    public int StarsToUnlock;
    public List<Track> trackContainer = new List<Track>();
}
