// Stand-in for 2D Toolkit's tk2dSpriteCollectionData, not the real plug-in: blank sprites on an atlas
// texture of a given size.
using UnityEngine;

public class tk2dSpriteCollectionData : Object
{
    public Texture[] textures;
    public tk2dSpriteDefinition[] spriteDefinitions;

    public tk2dSpriteCollectionData(int atlasWidth, int atlasHeight, params tk2dSpriteDefinition[] definitions)
    {
        textures = new Texture[] { new Texture(atlasWidth, atlasHeight) };
        spriteDefinitions = definitions;
    }

    public int GetSpriteIdByName(string spriteName)
    {
        return System.Array.FindIndex(spriteDefinitions, d => d.name == spriteName);
    }
}
