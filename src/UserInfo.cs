/*
 * A serializable player profile with an id, names, a level starting at 1, and fame.
 */
using System;

[Serializable]
public class UserInfo
{
    public string userId;
    public string customUsername;
    public string deviceName;
    public int level = 1;
    public int fame;

    /// <summary>
    /// The _fromServer flag is ignored here and in the other getters; each returns its stored
    /// field.
    /// </summary>
    public string GetUserId(bool _fromServer)
    {
        return userId;
    }

    public int GetLevel(bool _fromServer)
    {
        return level;
    }

    public int GetFame(bool _fromServer)
    {
        return fame;
    }

    public string GetDeviceName()
    {
        return deviceName;
    }
}
