// Stand-in for 2D Toolkit's tk2dSprite, not the real plug-in.
public class tk2dSprite : tk2dBaseSprite
{
}
