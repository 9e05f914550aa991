// Stand-in for the Unity engine (UnityEngine.ParticleSystem): see Object.cs.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float startDelay;

        public bool isPlaying { get; private set; }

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
