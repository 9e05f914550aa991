/*
 * Mutes and unmutes the selected car's sound effects. Start asks the CarMain on the object named
 * MAIN for the selected car and finds that car's Audio object under the root Cars object. It
 * stores the AudioSources beneath that object. Both toggles act on this stored list, and they only
 * print a message when the Audio object was not found.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour
{
    GameObject audioEffect;
    AudioSource[] carAudios;
    CarMain myCarMain;
    string CarName;
    // Use this for initialization
    void Start()
    {
        myCarMain = GameObject.Find("MAIN").GetComponent<CarMain>();
        CarName = myCarMain.getSelectedCar().name;
        audioEffect = GameObject.Find("/Cars/" + CarName+"/Audio");
        
        if (audioEffect != null)
        {
            carAudios = audioEffect.GetComponentsInChildren<AudioSource>();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }




    public void muteCarEffects()
    {
        if (audioEffect != null)
        {
            foreach (AudioSource i in carAudios)
            {
                i.mute = true;
            }
        }
        else
        {
            print("Audio Effect isn't found");
        }
    }

    public void unMuteCarEffects()
    {
        if (audioEffect != null)
        {
            foreach (AudioSource i in carAudios)
            {
                i.mute = false;
            }
        }
        else
        {
            print("Audio Effect isn't found");
        }
    }



}
