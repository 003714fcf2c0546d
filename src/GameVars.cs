/*
 * Plain container of game-wide flags and a fame limit, with inline defaults.
 */
using UnityEngine;

public class GameVars
{
    public bool freeChestForGlobalLaunchPromotion;
    public bool showSubscription = true;
    public int fameClampLeagueEvent = 31000;

    public bool winterTheme;
}
