using System.Collections.Generic;

/// <summary>
/// One entry per world, in the WorldContainer's order.
/// </summary>
[System.Serializable]
public class AllUnseenMapsData
{
    public List<UnseenMapData> mapList = new List<UnseenMapData>();
}
