using System.Collections.Generic;

/// <summary>
/// The unclicked tune products of every car, indexed by CarSpecs.id.
/// </summary>
[System.Serializable]
public class AllCarsUnclickedTuneItemData
{
    public List<CarsUnclickedTuneItemData> carListForUnclickedItems = new List<CarsUnclickedTuneItemData>();
}
