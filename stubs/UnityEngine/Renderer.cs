// Stand-in for Unity's Renderer, not the real engine: nothing is drawn; Engine.Listing lists what is enabled.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }
}
