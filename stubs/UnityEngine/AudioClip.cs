// Stand-in for Unity's AudioClip, not the real engine: a blank sound of a given length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }
}
