using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// The menu's saved state in PlayerPrefs. With nothing saved yet, each getter gives the game's
/// starting state.
/// </summary>
public static class SaveManager
{
    public static int GetIsKm()
    {
        return PlayerPrefs.GetInt("IsKm", 0);
    }

    /// <summary>
    /// Starts with every tune product of every car under "Cars" unclicked (1) and no car new (0),
    /// listed by CarSpecs.id.
    /// </summary>
    public static AllCarsUnclickedTuneItemData GetUnclickedTuneItems()
    {
        string json = PlayerPrefs.GetString("UnclickedTuneItems", "");
        if (json != "")
            return JsonConvert.DeserializeObject<AllCarsUnclickedTuneItemData>(json);
        AllCarsUnclickedTuneItemData data = new AllCarsUnclickedTuneItemData();
        foreach (CarSpecs car in GameObject.Find("Cars").GetComponentsInChildren<CarSpecs>(true).OrderBy(c => c.id))
        {
            CarsUnclickedTuneItemData carData = new CarsUnclickedTuneItemData();
            foreach (KeyValuePair<TuneType.tuneTypeEnum, System.Collections.IList> products in car.tuneTypeDict)
                carData.tuneTypeDict[products.Key] = Enumerable.Repeat(1, products.Value.Count).ToList();
            data.carListForUnclickedItems.Add(carData);
        }
        return data;
    }

    public static void SaveUnclickedTuneItems(string json)
    {
        PlayerPrefs.SetString("UnclickedTuneItems", json);
    }

    /// <summary>
    /// Starts with one entry per world of the WorldContainer, none unlocked yet (0).
    /// </summary>
    public static AllUnseenMapsData GetUnseenMapJsonData()
    {
        string json = PlayerPrefs.GetString("UnseenMaps", "");
        if (json != "")
            return JsonConvert.DeserializeObject<AllUnseenMapsData>(json);
        AllUnseenMapsData data = new AllUnseenMapsData();
        foreach (World world in GameObject.Find("WorldContainer").GetComponent<WorldContainer>().worldContainer)
            data.mapList.Add(new UnseenMapData());
        return data;
    }

    public static void SaveUnseenMapJsonData(AllUnseenMapsData data)
    {
        PlayerPrefs.SetString("UnseenMaps", JsonConvert.SerializeObject(data));
    }

    public static int GetChallengingUnlockState()
    {
        return PlayerPrefs.GetInt("ChallengingUnlockState", 0);
    }

    public static void SaveChallengingUnlockState(int state)
    {
        PlayerPrefs.SetInt("ChallengingUnlockState", state);
    }
}
