/*
 * Awake parses the star-time table into items, one entry per kept line in file order, so items[i]
 * holds the times of the level with 0-based index i. The static arrays split those indices into
 * seasons.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The levels' star times from Resources "levels" (one level a line, '#' lines skipped) and the
/// seasons' level ranges.
/// </summary>
public class LevelList : MonoBehaviour
{
    public static readonly int[] lvlsInSeason = { 7, 5, 8, 10, 10, 7, 9 };
    public static readonly int[] minLvlInSeason = { 0, 7, 12, 20, 30, 40, 47 };

    public static LevelList Instance;

    public LevelListItem[] items;

    /// <summary>
    /// Season of the level with the 0-based index.
    /// </summary>
    public static LevelInfo.seasonType GetSeasonByLevel(int index)
    {
        int s = minLvlInSeason.Length - 1;
        // Walks down from the last season to the first one whose start is not above index. For
        // example, index 15 passes 47, 40, 30 and 20 and stops at 12, which gives season 2.
        while (index < minLvlInSeason[s])
        {
            s--;
        }
        return (LevelInfo.seasonType)s;
    }

    void Awake()
    {
        Instance = this;
        List<LevelListItem> list = new List<LevelListItem>();
        foreach (string line in ((TextAsset)Resources.Load("levels")).text.Split('\n'))
        {
            string[] v = line.Split(new char[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            if (v.Length < 6 || v[0].StartsWith("#"))
            {
                continue;
            }
            // Every field on the line is parsed with the invariant culture, so decimals use a dot
            // and any extra column must also be a number.
            float[] t = Array.ConvertAll(v, s => float.Parse(s, CultureInfo.InvariantCulture));
            LevelListItem it = new LevelListItem();
            it.timeGold = t[0];
            it.timeSilver = t[1];
            it.timeBronze = t[2];
            it.expertTimeGold = t[3];
            it.expertTimeSilver = t[4];
            it.expertTimeBronze = t[5];
            list.Add(it);
        }
        items = list.ToArray();
    }
}
