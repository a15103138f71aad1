using UnityEngine;

/// <summary>
/// A needed amount of one resource type.
/// </summary>
[System.Serializable]
public class dRes
{
    public int type;
    public int count;
}
