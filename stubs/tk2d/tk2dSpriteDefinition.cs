// Stand-in for 2D Toolkit's tk2dSpriteDefinition, not the real plug-in: a named blank sprite of a given size.
using UnityEngine;

public class tk2dSpriteDefinition
{
    public enum FlipMode { None, Tk2d, TPackerCW }

    public string name;
    public Vector2 size;
    public FlipMode flipped = FlipMode.None;

    public tk2dSpriteDefinition(string name, float width, float height)
    {
        this.name = name;
        size = new Vector2(width, height);
    }
}
