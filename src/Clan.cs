/*
 * Serializable clan record with a static current clan and a level derived from xp thresholds.
 */
using System;

[Serializable]
public class Clan
{
    private static readonly int[] levelThresholds = { 0, 1000, 3000, 6000, 10000, 15000 };

    public static Clan Current { get; set; }

    public static bool HasClan
    {
        get { return Current != null; }
    }

    public string teamId;
    public string teamName;
    public int xp;

    /// <summary>
    /// Requires Current to be set; with no clan, reading xp throws.
    /// </summary>
    public static int GetLevel()
    {
        return CalculateLevel(Current.xp);
    }

    /// <summary>
    /// Counts the thresholds reached: 0 xp gives 1, 2500 gives 2, 15000 or more gives the cap of 6,
    /// and negative xp gives 0.
    /// </summary>
    public static int CalculateLevel(int _xp)
    {
        int level = 0;
        while (level < levelThresholds.Length && _xp >= levelThresholds[level])
        {
            level++;
        }
        return level;
    }
}
