using System.Collections.Generic;

/// <summary>
/// One car's flags: 1 for each tune product not clicked yet, and isCarSeen 1 while the car is new.
/// </summary>
[System.Serializable]
public class CarsUnclickedTuneItemData
{
    public Dictionary<TuneType.tuneTypeEnum, List<int>> tuneTypeDict = new Dictionary<TuneType.tuneTypeEnum, List<int>>();
    public int isCarSeen;
}
