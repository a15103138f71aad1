using UnityEngine;

public static class GameConst
{
    // Small product icon sprite ids, indexed by resource type.
    static readonly int[] smallProdSi = { 50, 51, 52, 53, 54, 55 };

    public static int GetSmallProdSi(int type)
    {
        return smallProdSi[type];
    }
}
