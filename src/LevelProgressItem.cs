using UnityEngine;

/// <summary>
/// Best result on one level; bestTime 0 = never finished.
/// </summary>
public class LevelProgressItem
{
    public int stars;
    public float bestTime;
}
