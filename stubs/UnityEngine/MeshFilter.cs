// Stand-in for Unity's MeshFilter, not the real engine: each object keeps its own mesh.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        Mesh ownMesh = new Mesh();
        public Mesh mesh { get { return ownMesh; } set { ownMesh = value; } }
    }
}
