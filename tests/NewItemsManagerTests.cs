/*
 * Tests NewItemsManager's saved state across scene loads: new and seen worlds, the
 * challenging-races unlock, clicked tune items and unseen cars. Each LoadMenu after
 * EngineHost.UnloadScene reads back what the previous scene saved. The pop-up's Go To button is
 * checked for maps and for races.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NewItemsManagerTests : MenuTest
{
    static int[] SavedMaps()
    {
        // One isMapSeen value per world, in world order.
        return SaveManager.GetUnseenMapJsonData().mapList.Select(m => m.isMapSeen).ToArray();
    }

    [Fact]
    public void WorldReachedOnLoadIsNewUntilViewed()
    {
        LoadMenu();
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("1 NEW MAP", popup.messageText.text);
        Assert.True(newMapIcon.activeSelf);
        // World 0 needs no stars, so the first load marks it 1. World 1, which needs 5 stars,
        // stays 0.
        Assert.Equal(new[] { 1, 0 }, SavedMaps());

        // Viewing the world stores 2 and hides the new-map icon.
        manager.UnseenMapViewed(0);
        Assert.False(newMapIcon.activeSelf);
        Assert.Equal(new[] { 2, 0 }, SavedMaps());
    }

    [Fact]
    public void StarsEarnedLaterUnlockTheirWorldWhosePopupGoesToIt()
    {
        LoadMenu();
        manager.UnseenMapViewed(0);
        EngineHost.UnloadScene();
        // Grants enough stars for World 1 before the next load.
        PlayerPrefs.SetInt("AllEarnedStars", 5);
        LoadMenu();
        Assert.Equal(new[] { 2, 1 }, SavedMaps());
        Assert.True(newMapIcon.activeSelf);
        Assert.Equal("GO TO MAP", popup.buttonText.text);

        popup.goToButton.onClick.Invoke();
        Assert.True(mapsPanel.activeSelf);
        Assert.False(topMenu.activeSelf);
        Assert.Equal(new[] { false, true }, worldPanels.Select(p => p.activeSelf));
        Assert.True(audio.clickEffect.isPlaying);
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void ChallengingRacesPopupShowsOnceAndGoesToTheFirstTrack()
    {
        // State 1 before loading makes the pop-up show and moves the state to 2, so a later load
        // shows nothing.
        SaveManager.SaveChallengingUnlockState(1);
        LoadMenu();
        Assert.Equal("CHALLENGING RACES", popup.messageText.text);
        Assert.Equal("GO TO RACE", popup.buttonText.text);
        Assert.Equal(2, SaveManager.GetChallengingUnlockState());

        popup.goToButton.onClick.Invoke();
        Assert.True(gameTypeScreen.activeSelf);
        Assert.False(mapsPanel.activeSelf);
        Assert.Equal(new[] { true, false }, worldPanels.Select(p => p.activeSelf));
        Assert.Equal("Track 0", trackManager.trackNameText.text);
        Assert.Equal("World 0", trackManager.worldNameText.text);
        // The race list is scrolled fully to the right.
        Assert.Equal(1f, trackManager.raceList.horizontalNormalizedPosition);
        Assert.True(audio.clickEffect.isPlaying);
        Assert.False(popup.gameObject.activeSelf);

        EngineHost.UnloadScene();
        LoadMenu();
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void ClicksAndNewCarsAreReadBackInALaterScene()
    {
        LoadMenu();
        manager.TuneItemClicked(0, Engine, 1);
        manager.SetNewUnseenCar(1);
        // Unloading disables the manager, which saves them.
        EngineHost.UnloadScene();
        LoadMenu();
        // Only the clicked product, car 0's Engine product 1, is remembered.
        Assert.True(manager.isItemClickedBefore(0, Engine, 1));
        Assert.False(manager.isItemClickedBefore(0, Engine, 0));
        Assert.Equal(1, manager.NewUnseenCarCount);

        manager.UnseenCarViewed(1);
        Assert.Equal(0, manager.NewUnseenCarCount);
    }
}
