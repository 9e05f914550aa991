/*
 * Checks that the first loaded car makes the hider switch off all five touch buttons, and that a
 * later CarLoaded leaves a re-enabled button alone.
 */
using UnityEngine;
using Xunit;

public class TouchButtonsTests : SceneTest
{
    [Fact]
    public void TheFirstCarLoadedHidesTheTouchButtonsIfNotMobile()
    {
        Make.Add<MobileButtonsHider>("Hider");
        RCCMobileButtons touch = Make.Add<RCCMobileButtons>("RCCCanvas");
        GameObject canvas = touch.gameObject;
        GameObject[] buttons = { touch.gasButton = Make.Go("Gas", canvas), touch.brakeButton = Make.Go("Brake", canvas), touch.leftButton = Make.Go("Left", canvas), touch.rightButton = Make.Go("Right", canvas), touch.boostButton = Make.Go("Boost", canvas) };
        GameObject car = Make.Add<RCCCarControllerV2>("Car").gameObject;

        EventManager.CarLoaded(car);
        Assert.All(buttons, b => Assert.False(b.activeSelf));
        // Re-enabled by hand to show that the second load does not hide it again.
        buttons[0].SetActive(true);
        EventManager.CarLoaded(car);
        Assert.True(buttons[0].activeSelf);
    }
}
