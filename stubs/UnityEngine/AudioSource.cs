// Stand-in for Unity's AudioSource, not the real engine: keeps its state and stops a one-shot when its
// clip's length has passed; Engine.Listing lists what plays.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool mute;
        public float time;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; time = 0; }
        public void Stop() { isPlaying = false; }

        internal void Advance(float dt)
        {
            if (!isPlaying)
                return;
            time += dt;
            if (!loop && (clip == null || time >= clip.length))
                isPlaying = false;
        }
    }
}
