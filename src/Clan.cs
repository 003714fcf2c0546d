using System;

[Serializable]
public class Clan
{
    public static Clan Current { get; set; }

    public static bool HasClan
    {
        get { return Current != null; }
    }

    public string teamId;
    public string teamName;
    public int xp;

    public static int GetLevel()
    {
        return CalculateLevel(Current.xp);
    }

    public static int CalculateLevel(int _xp)
    {
        throw new NotImplementedException();
    }
}
