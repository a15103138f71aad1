using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small makers for the scene builders: the objects an editor would place, with their inspector values.
/// Art is blank: one collection of plain sprites, and a 1x1 sprite scaled to any size.
/// </summary>
public static class Parts
{
    public const int unit = 99;
    public static tk2dSpriteCollectionData gui;
    public static tk2dSpriteCollectionData levels;

    public static void Init()
    {
        var defs = new tk2dSpriteDefinition[100];
        for (int i = 0; i < defs.Length; i++)
            defs[i] = new tk2dSpriteDefinition(i.ToString(), 40, 40);
        defs[0].size = defs[11].size = new Vector2(400, 300);
        defs[7].size = defs[8].size = new Vector2(400, 200);
        for (int i = 22; i <= 28; i++)
            defs[i].size = new Vector2(200, 60);
        defs[97].size = new Vector2(10, 24);
        defs[98].size = new Vector2(800, 600);
        defs[unit].size = new Vector2(1, 1);
        gui = new tk2dSpriteCollectionData(1024, 1024, defs);

        var names = new List<tk2dSpriteDefinition>();
        for (int n = 1; n <= Map.maxLevel; n++)
        {
            if (n >= 41 && n <= 47)
            {
                names.Add(new tk2dSpriteDefinition(n + "_a", 160, 90));
                names.Add(new tk2dSpriteDefinition(n + "_b", 160, 90));
            }
            else
            {
                names.Add(new tk2dSpriteDefinition(n.ToString(), 160, 90));
            }
        }
        levels = new tk2dSpriteCollectionData(1024, 1024, names.ToArray());
    }

    public static GameObject Obj(string name, Transform parent, float x, float y)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        if (parent != null)
            go.transform.parent = parent;
        return go;
    }

    public static T Add<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component, new()
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    /// <summary>
    /// A sprite of the collection's size, or with w and h a 1x1 sprite scaled to that size.
    /// </summary>
    public static tk2dSprite Sprite(string name, Transform parent, float x, float y, int id, float w = 0, float h = 0)
    {
        tk2dSprite s = Add<tk2dSprite>(name, parent, x, y);
        s.Collection = gui;
        s.spriteId = w > 0 ? unit : id;
        if (w > 0)
            s.scale = new Vector3(w, h, 1);
        return s;
    }

    public static tk2dTextMesh Text(string name, Transform parent, float x, float y)
    {
        return Add<tk2dTextMesh>(name, parent, x, y);
    }

    public static TextMesh UText(string name, Transform parent, float x, float y)
    {
        return Add<TextMesh>(name, parent, x, y);
    }

    public static d2DCollider Box(GameObject go, float w, float h)
    {
        d2DCollider c = go.AddComponent<d2DCollider>();
        c.size = new Vector2(w, h);
        return c;
    }

    /// <summary>
    /// Hover highlight sprite, collider and text; the text shows where to click.
    /// </summary>
    public static dGuiSimpleButton Button(string name, Transform parent, float x, float y, float w = 160, float h = 40)
    {
        tk2dSprite hl = Sprite(name, parent, x, y, 0, w, h);
        Box(hl.gameObject, w, h);
        dGuiSimpleButton b = hl.gameObject.AddComponent<dGuiSimpleButton>();
        b.textMesh = Text(name + ".text", hl.transform, x, y);
        return b;
    }

    /// <summary>
    /// Check mark sprite with its box, collider and label to the right.
    /// </summary>
    public static dCheckBox CheckBox(string name, Transform parent, float x, float y, int id)
    {
        tk2dSprite box = Sprite(name + ".box", parent, x, y, 0, 24, 24);
        tk2dSprite mark = Sprite(name, box.transform, x, y, 0, 16, 16);
        Box(mark.gameObject, 24, 24);
        dCheckBox c = mark.gameObject.AddComponent<dCheckBox>();
        c.id = id;
        c.bg = box.renderer;
        c.textMesh = Text(name + ".text", box.transform, x + 80, y);
        return c;
    }

    /// <summary>
    /// Clipped track with collider, and its knob.
    /// </summary>
    public static dSlider Slider(string name, Transform parent, float x, float y)
    {
        tk2dClippedSprite track = Add<tk2dClippedSprite>(name, parent, x, y);
        track.Collection = gui;
        track.spriteId = unit;
        track.scale = new Vector3(210, 16, 1);
        Box(track.gameObject, 210, 16);
        dSlider s = track.gameObject.AddComponent<dSlider>();
        s.slider = Sprite(name + ".knob", track.transform, x, y, 97);
        return s;
    }

    public static AnimationCurve Curve(params float[] timeValue)
    {
        var keys = new Keyframe[timeValue.Length / 2];
        for (int i = 0; i < keys.Length; i++)
            keys[i] = new Keyframe(timeValue[2 * i], timeValue[2 * i + 1]);
        return new AnimationCurve(keys);
    }
}
