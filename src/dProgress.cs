/*
 * Progress bar that fills by moving two edge vertices of its sprite's mesh along with the matching
 * UV coordinates, so the texture is cropped rather than stretched. Awake records the full mesh
 * width and height and the atlas size. Progress then places the moving edge at progress times that
 * size, and an optional slider sprite follows the edge. Alpha fades run through a ChangeValueF
 * that Update advances; it writes the mesh's vertex colours and the colours of the optional
 * sprites.
 */
using UnityEngine;

public class dProgress : MonoBehaviour
{
    public bool vertical;
    public bool specialMode;

    public tk2dSprite spriteSlider;
    public tk2dSprite spriteBg;
    Transform transf;
    tk2dSprite sprite;
    Mesh mesh;

    /// <summary>
    /// Dividing a mesh offset by these gives the UV offset, so one mesh unit counts as one atlas
    /// pixel.
    /// </summary>
    float atlasWidth;
    float atlasHeight;
    float width;
    float height;

    bool flipped;

    public bool Visible { set { sprite.renderer.enabled = value;
        if (spriteSlider != null)
            spriteSlider.renderer.enabled = value;
        if (spriteBg != null)
            spriteBg.renderer.enabled = value;
    } }

    CustomUtil.ChangeValueF changeAlpha;

    float progr;
    public float Progress
    {
        get
        {
            return progr;
        }
        set
        {
            if (value < 0)
            {
                progr = 0;
            }
            else if (value > 1)
            {
                progr = 1;
            }
            else
            {
                progr = value;
            }

            // Mesh.vertices and Mesh.uv return copies, so they are edited here and assigned back
            // at the end.
            Vector3[] vert = mesh.vertices;
            Vector2[] uv = mesh.uv;
            // Vertical bars grow upward: vertices 2 and 3 are the top edge and sit offs above
            // vertices 0 and 1. With height 100 and progress 0.25, the top sits 25 above the
            // bottom.
            if (vertical)
            {
                float offs = height * progr;
                vert[2].y = vert[0].y + offs;
                vert[3].y = vert[1].y + offs;

                if(spriteSlider != null)
                    spriteSlider.transform.position = new Vector3(transf.position.x, transf.position.y + offs, transf.position.z - 0.1f);

                // For a flipped sprite definition, the vertical offset moves UV x and is divided
                // by the atlas width; the horizontal branches swap axes the same way.
                if (flipped)
                {
                    float uvOffs = offs / atlasWidth;
                    uv[2].x = uv[0].x + uvOffs;
                    uv[3].x = uv[1].x + uvOffs;
                }
                else
                {
                    float uvOffs = offs / atlasHeight;
                    uv[2].y = uv[0].y + uvOffs;
                    uv[3].y = uv[1].y + uvOffs;
                }
            }
            else
            {
                // Horizontal bars grow rightward, with vertices 1 and 3 forming the moving right
                // edge.
                float offs = width * progr;
                vert[1].x = vert[0].x + offs;
                vert[3].x = vert[2].x + offs;

                if (spriteSlider != null)
                    spriteSlider.transform.position = new Vector3(transf.position.x+offs, transf.position.y, transf.position.z - 0.1f);

                // In specialMode the left UVs are set back from the fixed right ones, so the bar
                // shows the right-hand part of the texture, ending at its right edge.
                if (specialMode)
                {
                    if (flipped)
                    {
                        float uvOffs = offs / atlasHeight;
                        uv[0].y = uv[1].y - uvOffs;
                        uv[2].y = uv[3].y - uvOffs;
                    }
                    else
                    {
                        float uvOffs = offs / atlasWidth;
                        uv[0].x = uv[1].x - uvOffs;
                        uv[2].x = uv[3].x - uvOffs;
                    }
                }
                else
                {
                    if (flipped)
                    {
                        float uvOffs = offs / atlasHeight;
                        uv[1].y = uv[0].y + uvOffs;
                        uv[3].y = uv[2].y + uvOffs;
                    }
                    else
                    {
                        float uvOffs = offs / atlasWidth;
                        uv[1].x = uv[0].x + uvOffs;
                        uv[3].x = uv[2].x + uvOffs;
                    }
                }
            }
            mesh.vertices = vert;
            mesh.uv = uv;
        }
    }

    public void Show()
    {
        changeAlpha.Change(1);
    }
    public void Hide()
    {
        changeAlpha.Change(0);
    }

    public float Alpha
    {
        set
        {
            changeAlpha.Value = value;
        }
    }

    void Awake()
    {
        transf = GetComponent<Transform>();
        sprite = GetComponent<tk2dSprite>();
        mesh = GetComponent<MeshFilter>().mesh;

        // Atlas size is taken from the collection's first texture.
        atlasWidth = sprite.Collection.textures[0].width;
        atlasHeight = sprite.Collection.textures[0].height;
        // Mesh extent at this moment is taken as the full size for progress 1; vertex 1 lies to
        // the right of vertex 0 and vertex 2 above it.
        width = mesh.vertices[1].x - mesh.vertices[0].x;
        height = mesh.vertices[2].y - mesh.vertices[0].y;

        flipped = !(sprite.GetCurrentSpriteDef().flipped == tk2dSpriteDefinition.FlipMode.None);

        // Every bar uses a fixed fade speed of 5.5.
        changeAlpha = new CustomUtil.ChangeValueF(5.5f, SetAlpha);

        // Only the stored value is zeroed; the mesh keeps its full extent until Progress is first
        // set.
        progr = 0;
    }
    void Update()
    {
        changeAlpha.UpdateVal(dMain.dt);
    }
    void SetAlpha(float a)
    {
        Color[] ch = mesh.colors;
        // Every vertex colour becomes white with the given alpha, replacing any tint.
        for (int i = 0; i < ch.Length; i++) ch[i] = new Color(1, 1, 1, a);
        mesh.colors = ch;

        if (spriteSlider != null)
            spriteSlider.color = new Color(1, 1, 1, a);
        if (spriteBg != null)
            spriteBg.color = new Color(1, 1, 1, a);
    }
}
