using UnityEngine;

/// <summary>
/// Global access to the profile and the shared screens.
/// </summary>
public static class G
{
    public static Profile Profile;
    public static YNMessage YNMess;
    public static Options Opt;
    public static Shade Shade;
    public static MiddleGI GI;
    public static dCursor Curs;

    public static ProfileItem curProfile
    {
        get { return Profile.profile.items[Profile.profile.curProfile]; }
    }
}
