/*
 * A serializable user save holding notification settings, a news window id, and a UserInfo created
 * with the object.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class UserSaveGame
{
    public bool localNotifications = true;
    public List<int> androidNotificationsId = new List<int>();
    public string currentUpdateNewsWindowId;
    public UserInfo user = new UserInfo();

    public UserInfo GetUserInfo()
    {
        return user;
    }
}
