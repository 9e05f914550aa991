using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays the menu's sound effects; nitro is the mixer group that the nitro sound plays through.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;
    public AudioMixerGroup nitro;
    public AudioSource clickEffect;
    public AudioSource newUnlock;
    public AudioSource charge;
    public AudioSource swoosh;

    void Awake()
    {
        Instance = this;
    }

    public void playClickEffect()
    {
        clickEffect.Play();
    }

    public void PlayNewUnlock()
    {
        newUnlock.Play();
    }

    public void PlayCharge()
    {
        charge.Play();
    }

    public void PlaySwoosh()
    {
        swoosh.Play();
    }
}
