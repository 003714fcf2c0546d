/*
 * Serializable leaderboard entry: player ids, name, score and an upload id.
 */
using System;

[Serializable]
public class LeaderboardPlayerInfo
{
    public string userId;
    public string username;
    public long score2;
    public string gameDataUploadId;
}
