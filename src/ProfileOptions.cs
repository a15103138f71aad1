using UnityEngine;

/// <summary>
/// A player's settings.
/// </summary>
public class ProfileOptions
{
    public float music = 0.7f;
    public float effects = 0.7f;
    public bool mute;
    public bool cursor = true;
    public bool fullscreen;
}
