using UnityEngine;

/// <summary>
/// One player: name, settings, current mode and the progress of each mode.
/// </summary>
public class ProfileItem
{
    /// <summary>
    /// relax, norush and the map's "classic" are one mode: no time limits, no stars.
    /// </summary>
    public enum ProgrMode { relax, normal, expert, norush = relax }

    public string userName;
    public ProfileOptions options;
    public ProgrMode Mode;
    /// <summary>
    /// One record per mode, in ProgrMode order.
    /// </summary>
    public LevelProgress[] progress;

    public LevelProgress CurProgress
    {
        get { return progress[(int)Mode]; }
    }
}
