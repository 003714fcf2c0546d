using System;

[Serializable]
public class MultiplayerEvent
{
    public string eventNameKey;

    public int GetMaxSeasons(UserInfo _userInfo)
    {
        throw new NotImplementedException();
    }

    public DateTime GetNextEndOfSeason()
    {
        throw new NotImplementedException();
    }

    public bool HasExpired(DateTime _date)
    {
        throw new NotImplementedException();
    }
}
