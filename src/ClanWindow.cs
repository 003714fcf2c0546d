/*
 * Window that shows a clan's name and the level that Clan.CalculateLevel computes from its xp.
 */
using UnityEngine.UI;

public class ClanWindow : FENLAREXWindow
{
    public Text clanName;
    public Text clanLevel;

    public void ClanWarsVisitor(Clan _clan)
    {
        clanName.text = _clan.teamName;
        clanLevel.text = Clan.CalculateLevel(_clan.xp).ToString();
    }
}
