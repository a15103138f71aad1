// Stand-in for Unity's Texture, not the real engine: a blank image of a given size.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;

        public Texture(int width, int height) { this.width = width; this.height = height; }
    }
}
