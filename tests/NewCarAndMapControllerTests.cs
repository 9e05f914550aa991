/*
 * Tests NewCarAndMapController on the LoadMenu scene: the new-car pop-up and its Go To button, the
 * error for an unknown type, and the three sound calls.
 */
using Xunit;

public class NewCarAndMapControllerTests : MenuTest
{
    [Fact]
    public void NewCarsPopupGoesToTheCar()
    {
        LoadMenu();
        // The second call sets the text and icons that follow.
        popup.HandleNewUnlockedPopupAction(2, 0, 0);
        popup.HandleNewUnlockedPopupAction(0, 1, 2);
        Assert.Equal("2 NEW CARS", popup.messageText.text);
        // The Text's own size, though the map popup opened the hidden popup before its Awake.
        Assert.Equal(14, popup.messageText.fontSize);
        Assert.Equal("2 NEW CARS", popup.messagePopText.text);
        Assert.Equal("GO TO CAR", popup.buttonText.text);
        Assert.True(popup.newCarIcon.activeSelf);
        Assert.False(popup.newWorldIcon.activeSelf);

        // Go To opens car selection on the new car and hides car 0. It also plays a click and
        // closes the pop-up.
        popup.goToButton.onClick.Invoke();
        Assert.True(carSelection.activeSelf);
        Assert.False(topMenu.activeSelf);
        Assert.Same(cars[1], carSelector._car);
        Assert.False(cars[0].activeSelf);
        Assert.True(audio.clickEffect.isPlaying);
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void OtherTypeLogsAnError()
    {
        LoadMenu();
        Assert.Contains("Error: HATALI", Printed(() => popup.HandleNewUnlockedPopupAction(3, 0, 0)));
    }

    [Fact]
    public void SoundCallsPlayTheirSounds()
    {
        LoadMenu();
        popup.PlayNewUnlockSoundFX();
        popup.PlayChargeSoundFX();
        popup.PlayStartUpSoundFX();
        Assert.True(audio.newUnlock.isPlaying);
        Assert.True(audio.charge.isPlaying);
        Assert.True(audio.swoosh.isPlaying);
    }
}
