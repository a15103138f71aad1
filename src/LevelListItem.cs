using UnityEngine;

/// <summary>
/// Star time thresholds of one level, in seconds.
/// </summary>
public class LevelListItem
{
    public float timeGold;
    public float timeSilver;
    public float timeBronze;
    public float expertTimeGold;
    public float expertTimeSilver;
    public float expertTimeBronze;
}
