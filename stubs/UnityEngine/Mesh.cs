// Stand-in for Unity's Mesh, not the real engine: its arrays, returned as copies as Unity does.
namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] vert = new Vector3[0];
        Vector2[] uvs = new Vector2[0];
        Color[] cols = new Color[0];
        int[] tris = new int[0];

        public Vector3[] vertices { get { return (Vector3[])vert.Clone(); } set { vert = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
        public Color[] colors { get { return (Color[])cols.Clone(); } set { cols = (Color[])value.Clone(); } }
        /// <summary>
        /// Stores any indices; Unity refuses triangles that point past the vertex array.
        /// </summary>
        public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }

        internal Mesh Copy()
        {
            Mesh m = (Mesh)ShallowCopy();
            m.vertices = vert; m.uv = uvs; m.colors = cols; m.triangles = tris;
            return m;
        }
    }
}
