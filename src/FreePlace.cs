using UnityEngine;

/// <summary>
/// A place whose standing house can be broken once.
/// </summary>
public class FreePlace : MonoBehaviour
{
    public tk2dSprite house;
    public int siBroken;

    bool broken;

    /// <summary>
    /// withSound is not used: the game has no break sound among its effects.
    /// </summary>
    public void TryToBreakHouse(bool withSound)
    {
        if (house.renderer.enabled && !broken)
        {
            broken = true;
            house.spriteId = siBroken;
        }
    }
}
