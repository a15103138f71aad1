using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI texts by id, read from Resources lang_eng / lang_rus ("id text" a line).
/// </summary>
public static class Lang
{
    public enum langs { eng, rus }

    static Dictionary<int, string> texts;

    public static void LoadData(langs l)
    {
        texts = new Dictionary<int, string>();
        foreach (string line in ((TextAsset)Resources.Load("lang_" + l)).text.Split('\n'))
        {
            int sp = line.IndexOf(' ');
            if (sp > 0)
            {
                texts[int.Parse(line.Substring(0, sp))] = line.Substring(sp + 1).TrimEnd('\r');
            }
        }
    }

    public static string GetText(int id)
    {
        if (texts == null)
        {
            LoadData(langs.eng);
        }
        return texts[id];
    }

    /// <summary>
    /// The text with {0} replaced by n, e.g. "Level {0}".
    /// </summary>
    public static string GetTextWithNum(int id, int n)
    {
        return string.Format(GetText(id), n);
    }
}
