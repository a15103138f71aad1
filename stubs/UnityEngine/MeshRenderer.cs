// Stand-in for Unity's MeshRenderer, not the real engine.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
