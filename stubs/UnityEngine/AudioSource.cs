// Stand-in for the Unity engine (UnityEngine.AudioSource): see Object.cs.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool mute;
        public AudioMixerGroup outputAudioMixerGroup;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// No sound plays. isPlaying stays true until Stop, whereas Unity clears it when the clip
        /// ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
