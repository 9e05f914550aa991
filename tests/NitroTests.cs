/*
 * Drives NitroBoost and NitroEffect through EventManager's nitro button events. It checks the
 * slider meter, the flame, sound and camera effects, and the boost length reported through
 * OnNitroQuest. In these figures each frame is 0.02 s, so 50 held frames drain half the meter and
 * report 1 second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class NitroTests : SceneTest
{
    readonly GameObject nitro;
    readonly RCCCarControllerV2 car;
    readonly RCCCarCamera carCamera = Make.Add<RCCCarCamera>("RCCMainCamera");
    readonly Slider slider = Make.Add<Slider>("NitroSlider");
    readonly ParticleSystem flame;
    readonly AudioSource sound;
    readonly List<float> boosts = new List<float>();

    public NitroTests()
    {
        Make.Add<AudioManager>("AudioManager").nitro = new AudioMixerGroup();
        slider.fillRect = Make.Add<Image>("Fill").rectTransform;
        slider.value = 1;
        Make.Add<RCCDashboardInputs>("RCCCanvas").NitroSliderUI = slider;
        car = Make.Add<RCCCarControllerV2>("Car");
        nitro = Make.Go("Nitro", car.gameObject);
        // The nitro object stays inactive until Boost or the main-menu test turns it on.
        nitro.SetActive(false);
        sound = nitro.AddComponent<AudioSource>();
        nitro.AddComponent<NitroEffect>().nitroStartSound = sound;
        nitro.AddComponent<NitroBoost>();
        flame = Make.Add<ParticleSystem>("Flame", nitro);
        EventManager.OnNitroQuest += boosts.Add;
    }

    public override void Dispose()
    {
        // OnNitroQuest is static, so it is unsubscribed here to keep later tests from adding to
        // this list.
        EventManager.OnNitroQuest -= boosts.Add;
        base.Dispose();
    }

    /// <summary>
    /// Flame, sound and the camera flag must agree; the flame's state is returned.
    /// </summary>
    bool EffectsOn()
    {
        Assert.Equal(flame.isPlaying, sound.isPlaying);
        Assert.Equal(flame.isPlaying, carCamera.nitroOn);
        return flame.isPlaying;
    }

    void Boost(int frames)
    {
        nitro.SetActive(true);
        Frames(1);
        EventManager.NitroButtonDown();
        Assert.True(EffectsOn());
        Frames(frames);
    }

    [Fact]
    public void HeldNitroDrainsTheMeterWhichRefillsFiveSecondsAfterRelease()
    {
        Boost(50);
        Assert.True(car.nitroAvailable);
        Assert.Equal(0.5f, slider.value, 3);

        EventManager.NitroButtonUp();
        Assert.False(EffectsOn());
        Assert.Equal(1f, Assert.Single(boosts), 3);
        // 245 frames (4.9 s) after release the meter has not moved; by 255 frames (5.1 s) it is
        // refilling.
        Frames(245);
        Assert.Equal(0.5f, slider.value, 3);
        Frames(10);
        Assert.True(slider.value > 0.5f);
    }

    [Fact]
    public void AnEmptyMeterTurnsNitroOff()
    {
        Boost(110);
        // 110 frames is past the 100 that empty the meter, and the boost is reported as 2 seconds.
        Assert.Equal(0f, slider.value);
        Assert.False(EffectsOn());
        Assert.False(car.nitroAvailable);
        EventManager.NitroButtonUp();
        Assert.Equal(2f, Assert.Single(boosts), 1);
    }

    [Fact]
    public void AnAirTimeBonusRefillsFasterInTheBonusColour()
    {
        Boost(50);
        EventManager.NitroButtonUp();
        nitro.GetComponent<NitroBoost>().AirTimeBonus = 0.5f;
        Frames(1);
        Image fill = slider.fillRect.GetComponent<Image>();
        // 25 + 0.02 s * (2 + 0.5 * 8) of 50
        Assert.Equal(0.5024f, slider.value, 4);
        Assert.Equal(NitroColorImages.bonusColorImage, fill.color);
        // At the first frame's rate of 0.12 a frame, the 24.88 left needs just over 207 frames. So
        // 208 frames fill the meter and restore the original colour.
        Frames(208);
        Assert.Equal(1f, slider.value);
        Assert.Equal(NitroColorImages.originalColorImage, fill.color);
    }

    [Fact]
    public void NitroSwitchesItselfOffInTheMainMenu()
    {
        // In the main menu, button-down switches the nitro object off instead of boosting.
        Application.loadedLevelName = "MainMenu";
        nitro.SetActive(true);
        Frames(1);
        EventManager.NitroButtonDown();
        Assert.False(nitro.activeSelf);
        Assert.False(carCamera.nitroOn);
    }
}
