/*
 * Checks that SoundEffectManager.muteCarEffects mutes the AudioSources from Sounds for the car
 * held in CarMain.selectedCar and leaves every other AudioSource unmuted. It then checks that
 * unMuteCarEffects clears those mutes. Both calls come after Frames(1).
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarSoundsTests : SceneTest
{
    static AudioSource[] Sounds(GameObject car)
    {
        GameObject audio = Make.Go("Audio", car);
        return new[] { Make.Add<AudioSource>("Engine", audio), Make.Add<AudioSource>("Skid", Make.Go("Wheels", audio)) };
    }

    [Fact]
    public void OnlyTheSelectedCarsSoundsAreMuted()
    {
        GameObject cars = Make.Go("Cars"), racer = Make.Go("Racer", cars);
        // The AudioSource added straight onto racer is grouped with the other car's sources, so
        // only the sources below the selected car are expected to be muted, not the one on the car
        // itself.
        AudioSource[] other = Sounds(Make.Go("Other", cars)).Append(racer.AddComponent<AudioSource>()).ToArray();
        AudioSource[] raced = Sounds(racer);
        Make.Add<CarMain>("MAIN").selectedCar = racer;
        SoundEffectManager manager = Make.Add<SoundEffectManager>("SoundEffects");
        Frames(1);

        manager.muteCarEffects();
        Assert.All(raced, s => Assert.True(s.mute));
        Assert.All(other, s => Assert.False(s.mute));
        manager.unMuteCarEffects();
        Assert.All(raced, s => Assert.False(s.mute));
    }
}
