using UnityEngine;

/// <summary>
/// A needed resource and whether the level has enough of it.
/// </summary>
public class dHaveRes
{
    public dRes res;
    public bool have;
}
