using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the profile file holds: the players and the index of the current one.
/// </summary>
public class ProfileData
{
    public List<ProfileItem> items = new List<ProfileItem>();
    public int curProfile;
}
