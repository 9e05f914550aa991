// Stand-in for the Unity engine (UnityEngine.Audio.AudioMixerGroup): see UnityEngine/Object.cs.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
