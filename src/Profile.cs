using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The players (G.Profile), saved as XML in Application.persistentDataPath.
/// </summary>
public class Profile
{
    public ProfileData profile = new ProfileData();
    public bool noProfile = true;

    static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "profiles.xml"); }
    }

    /// <summary>
    /// A name can be used if it is not blank and no player has it.
    /// </summary>
    public bool CheckUserName(string name)
    {
        return !string.IsNullOrWhiteSpace(name) &&
            !profile.items.Exists(p => string.Equals(p.userName, name, StringComparison.OrdinalIgnoreCase));
    }

    public void SaveData()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        using (StreamWriter w = new StreamWriter(FilePath))
        {
            new XmlSerializer(typeof(ProfileData)).Serialize(w, profile);
        }
    }

    public void LoadData()
    {
        if (File.Exists(FilePath))
        {
            using (StreamReader r = new StreamReader(FilePath))
            {
                profile = (ProfileData)new XmlSerializer(typeof(ProfileData)).Deserialize(r);
            }
        }
        noProfile = profile.items.Count == 0;
    }

    /// <summary>
    /// Adds a new player with default settings and makes it current; saves.
    /// </summary>
    public ProfileItem AddProfile(string name, ProfileItem.ProgrMode mode)
    {
        ProfileItem p = new ProfileItem();
        p.userName = name;
        p.Mode = mode;
        p.options = new ProfileOptions();
        p.progress = new LevelProgress[3];
        for (int m = 0; m < 3; m++)
        {
            p.progress[m] = new LevelProgress();
            p.progress[m].mode = (ProfileItem.ProgrMode)m;
            p.progress[m].items = new LevelProgressItem[Map.maxLevel];
            for (int i = 0; i < Map.maxLevel; i++)
            {
                p.progress[m].items[i] = new LevelProgressItem();
            }
        }
        profile.items.Add(p);
        profile.curProfile = profile.items.Count - 1;
        noProfile = false;
        SaveData();
        return p;
    }

    /// <summary>
    /// Removes a player; the current one stays current (the previous one if it was removed); saves.
    /// </summary>
    public void DeleteProfile(int index)
    {
        profile.items.RemoveAt(index);
        if (profile.curProfile >= index && profile.curProfile > 0)
        {
            profile.curProfile--;
        }
        SaveData();
    }
}
