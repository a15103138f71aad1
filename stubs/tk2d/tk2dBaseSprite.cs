// Stand-in for 2D Toolkit's tk2dBaseSprite, not the real plug-in: builds one quad for its sprite
// (vertices 0,1 the bottom edge and 0,2 the left edge, centred on the object) and draws nothing.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    tk2dSpriteCollectionData collection;
    int id;
    Color col = Color.white;
    Vector3 sc = Vector3.one;

    /// <summary>
    /// A plain field that affects nothing here; in 2D Toolkit this sets the renderer's sorting
    /// order.
    /// </summary>
    public int SortingOrder;

    public tk2dSpriteCollectionData Collection { get { return collection; } set { collection = value; Build(); } }
    public int spriteId { get { return id; } set { id = value; Build(); } }
    public Vector3 scale { get { return sc; } set { sc = value; Build(); } }
    public Mesh mesh { get { return GetComponent<MeshFilter>().mesh; } }

    public Color color
    {
        get { return col; }
        set
        {
            col = value;
            Color[] c = mesh.colors;
            for (int i = 0; i < c.Length; i++)
                c[i] = value;
            mesh.colors = c;
        }
    }

    public int GetSpriteIdByName(string spriteName) { return collection.GetSpriteIdByName(spriteName); }
    public tk2dSpriteDefinition GetCurrentSpriteDef() { return collection.spriteDefinitions[id]; }

    // Local bounds of the mesh as it stands.
    public Bounds GetBounds()
    {
        Vector3[] v = mesh.vertices;
        if (v.Length == 0)
            return new Bounds(Vector3.zero, Vector3.zero);
        float x0 = v[0].x, x1 = v[0].x, y0 = v[0].y, y1 = v[0].y;
        foreach (Vector3 p in v)
        {
            x0 = Mathf.Min(x0, p.x); x1 = Mathf.Max(x1, p.x);
            y0 = Mathf.Min(y0, p.y); y1 = Mathf.Max(y1, p.y);
        }
        return new Bounds(new Vector3((x0 + x1) / 2, (y0 + y1) / 2, 0), new Vector3(x1 - x0, y1 - y0, 0));
    }

    // The part of the quad drawn, as fractions of the sprite: all of it here, less for a clipped sprite.
    protected virtual Rect Clip { get { return new Rect(0, 0, 1, 1); } }

    /// <summary>
    /// Geometry and UVs come only from the definition's size and the first atlas texture, with UVs
    /// measured from the atlas corner; 2D Toolkit uses the positions and UVs stored in each sprite
    /// definition.
    /// </summary>
    protected void Build()
    {
        if (collection == null)
            return;
        tk2dSpriteDefinition d = GetCurrentSpriteDef();
        Texture atlas = collection.textures[0];
        Rect r = Clip;
        float w = d.size.x * sc.x, h = d.size.y * sc.y;
        float x0 = -w / 2 + w * r.x, x1 = x0 + w * r.width, y0 = -h / 2 + h * r.y, y1 = y0 + h * r.height;
        float u0 = d.size.x * r.x / atlas.width, u1 = d.size.x * (r.x + r.width) / atlas.width;
        float v0 = d.size.y * r.y / atlas.height, v1 = d.size.y * (r.y + r.height) / atlas.height;
        Mesh m = mesh;
        m.vertices = new Vector3[] { new Vector3(x0, y0, 0), new Vector3(x1, y0, 0), new Vector3(x0, y1, 0), new Vector3(x1, y1, 0) };
        m.uv = new Vector2[] { new Vector2(u0, v0), new Vector2(u1, v0), new Vector2(u0, v1), new Vector2(u1, v1) };
        m.colors = new Color[] { col, col, col, col };
        m.triangles = new int[] { 0, 2, 1, 2, 3, 1 };
    }

    internal override void OnAdd()
    {
        if (GetComponent<MeshRenderer>() == null)
            gameObject.AddComponent<MeshRenderer>();
        if (GetComponent<MeshFilter>() == null)
            gameObject.AddComponent<MeshFilter>();
    }

    internal override string Describe()
    {
        Bounds b = GetBounds();
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} sprite {1} {2:0.#}x{3:0.#}{4}",
            name, id, b.size.x, b.size.y, Engine.Alpha(col));
    }
}
