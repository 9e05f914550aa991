/*
 * Tracks what is new for the player and persists it through SaveManager. Per car it keeps a 0/1
 * flag for each tune item (1 = not clicked yet) and an isCarSeen flag. Per map it keeps a state: 0
 * not yet announced, 1 unlocked but unseen, 2 seen. Awake loads the data, counts new cars and
 * maps, announces maps the player's stars have just unlocked through NewCarAndMapController, and
 * sets the map badge; Start shows the challenging-races popup once. Tune data is written on
 * OnDisable, map data whenever it changes.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class NewItemsManager : MonoBehaviour
{

    private AllCarsUnclickedTuneItemData carData;
    private AllUnseenMapsData mapsData;
    private int newUnseenCarCount;
    private int newUnseenMapCount;
    private int challengingModeState;

    public GameObject newMapIcon;
    public NewCarAndMapController newCarAndMapController;
    WorldContainer worldContainer;
    public int NewUnseenCarCount
    {
        get { return newUnseenCarCount; }
    }

    public AllUnseenMapsData AllUnseenMapsData
    {
        get { return mapsData; }
        set { mapsData = value; }
    }

    void Awake()
    {
        worldContainer = GameObject.Find("WorldContainer").GetComponent<WorldContainer>();
        challengingModeState = SaveManager.GetChallengingUnlockState();
        carData = SaveManager.GetUnclickedTuneItems();
        mapsData = SaveManager.GetUnseenMapJsonData();
        CalculateTotalNewUnseenCar();
        CalculateTotalNewUnseenMaps();
        DealWithNewUnseenMapIcon();
    }

    private void Start()
    {
        CheckChallengingPopup();
    }

    private void OnDisable()
    {
        SaveItems();
    }

    public void TuneItemClicked(int carId, TuneType.tuneTypeEnum _tuneType, int itemIndex)
    {
        carData.carListForUnclickedItems[carId].tuneTypeDict[_tuneType][itemIndex] = 0;
    }

    public void SaveItems()
    {
        string jsonData = JsonConvert.SerializeObject(carData);
        SaveManager.SaveUnclickedTuneItems(jsonData);
    }

    /// <summary>
    /// Returns false only while the item's flag is still 1, and true once it has been clicked.
    /// </summary>
    public bool isItemClickedBefore(int carId, TuneType.tuneTypeEnum _tuneType, int itemIndex)
    {
        bool itemShouldFadeOut = true;
        if (carData.carListForUnclickedItems[carId].tuneTypeDict[_tuneType][itemIndex] == 1)
        {
            itemShouldFadeOut = false;
        }
        return itemShouldFadeOut;
    }

    /// <summary>
    /// Adds up the flags of items unlocked at the pilot's level: flags [1, 0, 1] with the third
    /// item locked give 1. ProductList must be at least as long as the flag list.
    /// </summary>
    public int GetNewItemCount(CarSpecs carSpecs, TuneType.tuneTypeEnum _tuneType, TuneBase[] ProductList)
    {
        List<int> dataEquality = carData.carListForUnclickedItems[carSpecs.id].tuneTypeDict[_tuneType];
        int newItemCount = 0;
        int index = 0;

        foreach(int data in dataEquality)
        {
            if (!carSpecs.Prerequirement.IsItemLockedAtCurrentPilotLevel(ProductList[index].Prerequirements.UnlockAtLevel))
                newItemCount += data;
            index++;
        }
        return newItemCount;
    }

    public void UnseenCarViewed(int selectedCarIndex)
    {
        // Checking the flag keeps repeated views of one car from lowering the count twice.
        if (newUnseenCarCount > 0 && carData.carListForUnclickedItems[selectedCarIndex].isCarSeen == 1)
        {
            carData.carListForUnclickedItems[selectedCarIndex].isCarSeen = 0;
            newUnseenCarCount--;
        }
    }

    public void CalculateTotalNewUnseenCar()
    {
        newUnseenCarCount = 0;
        foreach(CarsUnclickedTuneItemData carUnclickedTuneItem in carData.carListForUnclickedItems)
        {
            newUnseenCarCount += carUnclickedTuneItem.isCarSeen;
        }
    }

    /// <summary>
    /// Leaves newUnseenCarCount alone; CalculateTotalNewUnseenCar picks the flag up when it runs.
    /// </summary>
    public void SetNewUnseenCar(int selectedCarIndex)
    {
        carData.carListForUnclickedItems[selectedCarIndex].isCarSeen = 1;
    }

    public void UnseenMapViewed(int selectedMapIndex)
    {
        if (newUnseenMapCount > 0 && mapsData.mapList[selectedMapIndex].isMapSeen == 1)
        {
            mapsData.mapList[selectedMapIndex].isMapSeen = 2;
            newUnseenMapCount--;
            SaveManager.SaveUnseenMapJsonData(mapsData);
        }
        DealWithNewUnseenMapIcon();
    }

    private void CalculateTotalNewUnseenMaps()
    {
        newUnseenMapCount = 0;
        // worldContainer.worldContainer is read with the same index, so it needs at least as many
        // entries as mapList.
        for(int i = 0; i < mapsData.mapList.Count; i++)
        {
            // With 30 stars against a world needing 25, a map in state 0 moves to 1 and raises a
            // popup. If several maps unlock at once, each call overwrites the popup, so only the
            // last one is shown.
            if (GameProgress.Instance.AllEarnedStars >= worldContainer.worldContainer[i].StarsToUnlock && mapsData.mapList[i].isMapSeen == 0)
            {
                mapsData.mapList[i].isMapSeen = 1;
                newCarAndMapController.HandleNewUnlockedPopupAction(1, i, 1);
                SaveManager.SaveUnseenMapJsonData(mapsData);
            }
            if(mapsData.mapList[i].isMapSeen == 1)
            {
                newUnseenMapCount += mapsData.mapList[i].isMapSeen;
            }
        }
    }

    private void DealWithNewUnseenMapIcon() {
        if (newUnseenMapCount > 0)
        {
            newMapIcon.SetActive(true);
        }
        else
        {
            newMapIcon.SetActive(false);
        }
    }

    public void CheckChallengingPopup()
    {
        if (challengingModeState == 1)
        {
            newCarAndMapController.HandleNewUnlockedPopupAction(2, 0, 0);
            // Saving 2 keeps the popup from showing again on later loads.
            SaveManager.SaveChallengingUnlockState(2);
        }
    }
}
