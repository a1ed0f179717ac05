using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records achievements and reports what changed to the platform at UpdateAchievements. Scores are reported
/// at once.
/// </summary>
public class SocialController : MonoBehaviour
{
    public static SocialController Instance;

    private Dictionary<string, double> changedAchievements = new Dictionary<string, double>();

    private void Awake()
    {
        Instance = this;
    }

    public void AddAchievement(string id)
    {
        changedAchievements[id] = 100;
    }

    /// <summary>
    /// Counts the distinct items of an achievement, kept in SavedPrefs as "item|" entries. The progress is
    /// the items out of total, in percent.
    /// </summary>
    public void AddEnumerateAchievement(string id, string item, int total)
    {
        string items = SavedPrefs.GetString("Items" + id);
        if (Array.IndexOf(items.Split('|'), item) < 0)
        {
            items += item + "|";
            SavedPrefs.SetString("Items" + id, items);
            changedAchievements[id] = Math.Min(100.0, 100.0 * (items.Split('|').Length - 1) / total);
        }
    }

    public void UpdateAchievements()
    {
        foreach (var achievement in changedAchievements)
        {
            Social.ReportProgress(achievement.Key, achievement.Value, success => { });
        }

        changedAchievements.Clear();
    }

    public void SendScore(string board, long score)
    {
        Social.ReportScore(score, board, success => { });
    }
}
