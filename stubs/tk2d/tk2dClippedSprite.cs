// Stand-in for 2D Toolkit's tk2dClippedSprite, not the real plug-in: its quad keeps only ClipRect's part.
using UnityEngine;

public class tk2dClippedSprite : tk2dBaseSprite
{
    Rect clip = new Rect(0, 0, 1, 1);

    public Rect ClipRect { get { return clip; } set { clip = value; Build(); } }

    protected override Rect Clip { get { return clip; } }
}
