using UnityEngine;

/// <summary>
/// A player's progress in one mode.
/// </summary>
public class LevelProgress
{
    public ProfileItem.ProgrMode mode;
    /// <summary>
    /// Index of the highest unlocked level.
    /// </summary>
    public int lastLvl;
    public int allStars;
    public LevelProgressItem[] items;

    /// <summary>
    /// Records a finished level: best time and stars kept, next level unlocked.
    /// </summary>
    public void UpdateLvlInfo(int levelIndex, float time)
    {
        LevelProgressItem it = items[levelIndex];
        if (it.bestTime == 0 || time < it.bestTime)
        {
            it.bestTime = time;
        }

        // No stars in relax (norush).
        if (mode != ProfileItem.ProgrMode.norush)
        {
            LevelListItem l = LevelList.Instance.items[levelIndex];
            bool ex = mode == ProfileItem.ProgrMode.expert;
            int stars = time <= (ex ? l.expertTimeGold : l.timeGold) ? 3
                : time <= (ex ? l.expertTimeSilver : l.timeSilver) ? 2
                : time <= (ex ? l.expertTimeBronze : l.timeBronze) ? 1 : 0;
            it.stars = Mathf.Max(it.stars, stars);
        }

        allStars = 0;
        foreach (LevelProgressItem i in items)
        {
            allStars += i.stars;
        }
        lastLvl = Mathf.Max(lastLvl, levelIndex + 1 < items.Length ? levelIndex + 1 : levelIndex);
    }
}
