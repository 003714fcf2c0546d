/*
 * Tests the clan-war score board, its two clan buttons and the clan-war tutorial against a war set
 * at a fixed server time. War boots the game with ClanWarsManager, fixes the clock at Now and
 * makes Lions (teamId L) the current clan. It fills the manager with a 120–90 score, a +15 gain
 * per sample, a start 90.9 s after Now and an end the caller picks. Team stores each team's name
 * as its banner, so Banner can check a flag's picture and level in one string.
 */
using System;
using System.Linq;
using System.Text;
using GameSparks.Core;
using Reborn.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClanWarsTests : GameTest
{
    static readonly DateTime Now = new DateTime(2030, 1, 1);

    static GameObject NewObject() => new GameObject("g");

    static ClanWarDetails.WarTeamData Team(string _id, string _name, int _xp, int _points = 0) => new ClanWarDetails.WarTeamData
    {
        teamId = _id, teamName = _name, xp = _xp, warPoints = _points, bannerBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(_name))
    };

    /// <summary>
    /// Reads the texture's encoded bytes as UTF-8 and appends the level label; the assertions
    /// expect the bytes given in bannerBase64, so a Lions flag at level 2 reads Lions2.
    /// </summary>
    static string Banner(UIClanBanner _flag) => Encoding.UTF8.GetString(((Texture2D)_flag.banner.texture).EncodeToPNG()) + _flag.level.text;

    static UIClanBanner Flag() => Make<UIClanBanner>(b => { b.banner = b.gameObject.AddComponent<RawImage>(); b.level = NewText(); });

    static ClanWindow Window() => Make<ClanWindow>(w => { w.clanName = NewText(); w.clanLevel = NewText(); });

    static ClanWarsScore Board() => Make<ClanWarsScore>(s =>
    {
        s.myTeamName = NewText(); s.myTeamScore = NewText(); s.myTeamCurrentScoreAdd = NewText(); s.myTeamFlag = Flag(); s.myTeamLaurel = NewObject().AddComponent<Image>();
        s.enemyName = NewText(); s.enemyScore = NewText(); s.enemyCurrentScoreAdd = NewText(); s.enemyFlag = Flag(); s.enemyLaurel = NewObject().AddComponent<Image>();
        s.timeLeft = NewText(); s.timeLeftTitle = NewText(); s.myTeamGoToClanButton = MakeButton(); s.enemyTeamGoToClanButton = MakeButton();
    });

    static ClanWarsManager War(ClanWarState _state, double _secondsToEnd)
    {
        Boot(true, typeof(ClanWarsManager));
        TimeManager.Instance.SetServerTime(Now);
        Clan.Current = new Clan { teamId = "L", teamName = "Lions", xp = 1200 };
        ClanWarsManager m = ClanWarsManager.Instance;
        m.MyTeam = Team("L", "Lions", 0);
        m.EnemyTeam = Team("W", "Wolves", 3500);
        m.MyTeamScore = 120;
        m.EnemyTeamScore = 90;
        m.MyTeamScorePerSampleTime = 15;
        m.ClanWarState = _state;
        m.WarStartDate = Now.AddSeconds(90.9);
        m.WarEndDate = Now.AddSeconds(_secondsToEnd);
        return m;
    }

    [Fact]
    public void ClanWarsScore_ShowsTheWarAndCountsDownFromServerTime()
    {
        ClanWarsManager m = War(ClanWarState.InWar, 3630.9);
        ClanWarsScore s = Board();
        // Only our score label gets the counter, so it reads 0 at first and 120 after 1.1 s of
        // frames, while the enemy score shows 90 at once.
        s.myTeamScore.gameObject.AddComponent<ClanWarsDynamicScoreCounter>();
        s.Initialize();
        // MyTeam has xp 0 yet our flag reads Lions2, a level that matches Clan.Current's 1200 xp,
        // while Wolves' 3500 xp gives 3.
        Assert.Equal("Lions Wolves Lions2 Wolves3 90", string.Join(" ", s.myTeamName.text, s.enemyName.text, Banner(s.myTeamFlag), Banner(s.enemyFlag), s.enemyScore.text));
        // 120 against 90 gives the laurel and the +15 gain to our side only.
        Assert.True(s.myTeamLaurel.gameObject.activeSelf && s.myTeamCurrentScoreAdd.gameObject.activeSelf);
        Assert.False(s.enemyLaurel.gameObject.activeSelf || s.enemyCurrentScoreAdd.gameObject.activeSelf);
        Assert.Equal("+15", s.myTeamCurrentScoreAdd.text);
        Assert.Equal("0", s.myTeamScore.text);
        Engine.Run(1.1f);
        Assert.Equal("120", s.myTeamScore.text);
        // At Now the end is 3630.9 s away (60 min 30.9 s), shown as hours and minutes only.
        Assert.Equal("War ends in 1h 00m", s.timeLeftTitle.text + " " + s.timeLeft.text);
        TimeManager.Instance.SetServerTime(Now.AddMinutes(10));
        Engine.Frame();
        // Ten minutes later 3030.9 s remain, shown as 50m 30s, so the 0.9 s is dropped, not
        // rounded.
        Assert.Equal("50m 30s", s.timeLeft.text);

        m.ClanWarState = ClanWarState.InPreview;
        TimeManager.Instance.SetServerTime(Now);
        Engine.Frame();
        // Back at Now in preview the start is 90.9 s away, giving 1m 30s.
        Assert.Equal("War starts in 1m 30s", s.timeLeftTitle.text + " " + s.timeLeft.text);
        m.ClanWarState = ClanWarState.Ended;
        Engine.Frame();
        Assert.Equal("", s.timeLeftTitle.text + s.timeLeft.text);
    }

    [Fact]
    public void ClanWarsScore_TieAndExpiredWarShowNoLaurelNorCountdownAndPastWarPutsOurClanLeft()
    {
        War(ClanWarState.InWar, -5).EnemyTeamScore = 120;
        ClanWarsScore s = Board();
        s.Initialize();
        // The 120–120 tie gives neither side a laurel, and an end 5 s in the past hides both the
        // countdown and its title.
        Assert.False(s.myTeamLaurel.gameObject.activeSelf || s.enemyLaurel.gameObject.activeSelf);
        Assert.False(s.timeLeft.gameObject.activeSelf || s.timeLeftTitle.gameObject.activeSelf);

        ClanWarsData past = new ClanWarsData { firstTeam = Team("W", "Wolves", 3500, 40), secondTeam = Team("L", "Lions", 0, 70) };
        // The second pass swaps firstTeam and secondTeam, so our clan (teamId L) must land on the
        // left with its 70 points in either order.
        for (int i = 0; i < 2; i++)
        {
            ClanWarsScore p = Board();
            p.InitializePastWarScore(past);
            Assert.Equal("Lions 70 Lions2 Wolves 40 Wolves3", string.Join(" ", p.myTeamName.text, p.myTeamScore.text, Banner(p.myTeamFlag), p.enemyName.text, p.enemyScore.text, Banner(p.enemyFlag)));
            past = new ClanWarsData { firstTeam = past.secondTeam, secondTeam = past.firstTeam };
        }
        Clan.Current = null;
        ClanWarsScore none = Board();
        none.InitializePastWarScore(past);
        Assert.Equal("", none.myTeamName.text + none.enemyName.text);
    }

    [Fact]
    public void ClanWarsScore_ClanButtonsOpenMyOrTheEnemyClanInTheActiveHud()
    {
        War(ClanWarState.InWar, 60);
        CityHud city = Make<CityHud>(h => h.clanWindow = Window());
        ClanWarsHud hud = Make<ClanWarsHud>(h => h.clanWindow = Window());
        // Replies with one clan named clan- plus the requested teamId, whose xp of 6000 shows as
        // level 4.
        GS.Responder = r => GSData.FromJson("{\"scriptData\":{\"clans\":[{\"teamId\":\"x\",\"teamName\":\"clan-" + r.GetString("teamId") + "\",\"xp\":6000}]}}");
        ClanWarsScore s = Board();
        // Our button fills the CityHud's window from our own clan: Lions at level 2.
        Click(s.myTeamGoToClanButton);
        Assert.True(city.clanWindow.IsOpened);
        Assert.Equal("Lions2", city.clanWindow.clanName.text + city.clanWindow.clanLevel.text);
        // The enemy button sends a FindClanById request for W instead, and the reply fills the
        // same window as clan-W at level 4.
        Click(s.enemyTeamGoToClanButton);
        Assert.Equal("FindClanById", GS.Requests.Last().GetString("eventKey"));
        Assert.Equal("clan-W4", city.clanWindow.clanName.text + city.clanWindow.clanLevel.text);

        // In the clan-wars state the ClanWarsHud's window is used instead, and with isPreviousWar
        // the enemy comes from previousClanWarsData: the team that is not L, here teamId X, whose
        // lookup reply is named clan-X.
        GameFSM.Instance.fsm.ChangeState(GameFSM.Instance.clanWarsState);
        s.isPreviousWar = true;
        GameFSM.gameData.previousClanWarsData = new ClanWarsData { firstTeam = Team("X", "Foxes", 0), secondTeam = Team("L", "Lions", 0) };
        Click(s.enemyTeamGoToClanButton);
        Assert.True(hud.clanWindow.IsOpened);
        Assert.Equal("clan-X", hud.clanWindow.clanName.text);

        hud.clanWindow.Close();
        // An error reply leaves the closed window closed.
        GS.Responder = r => GSData.FromJson("{\"error\":{\"teamId\":\"unknown\"}}");
        Click(s.enemyTeamGoToClanButton);
        Assert.False(hud.clanWindow.IsOpened);
    }

    [Fact]
    public void ClanWarsTutorial_EachPhaseLightsOnlyItsSelectorAndShowsItsText()
    {
        War(ClanWarState.InWar, 60);
        ClanWarsTutorialComponent t = Make<ClanWarsTutorialComponent>(c =>
        {
            c.stateSearchButton = MakeButton(); c.statePreviewButton = MakeButton(); c.stateInWarButton = MakeButton(); c.stateCalculateButton = MakeButton(); c.stateEndButton = MakeButton();
            c.stateSearchSelector = NewObject(); c.stateSearchingSelector = NewObject(); c.stateInWarSelector = NewObject(); c.stateCalculateSelector = NewObject(); c.stateEndSelector = NewObject();
            c.infoText = NewText();
        });
        // The selectors are in the order of the digits in each lit string, where 1 means active.
        GameObject[] selectors = { t.stateSearchSelector, t.stateSearchingSelector, t.stateInWarSelector, t.stateCalculateSelector, t.stateEndSelector };
        void Shows(string _lit, string _key)
        {
            Assert.Equal(_lit, string.Concat(selectors.Select(g => g.activeSelf ? "1" : "0")));
            // The text must be the localized value of the phase's key and must differ from the raw
            // key, so a missing translation fails.
            Assert.Equal(RebornLocalization.Get(_key), t.infoText.text);
            Assert.NotEqual(_key, t.infoText.text);
        }
        var phases = new (RebornButton button, string lit, string key)[]
        {
            (t.stateSearchButton, "10000", ClanWarsTutorialComponent.CLAN_WARS_SEARCH_TUTORIAL),
            (t.statePreviewButton, "01000", ClanWarsTutorialComponent.CLAN_WARS_PREVIEW_TUTORIAL),
            (t.stateInWarButton, "00100", ClanWarsTutorialComponent.CLAN_WARS_INWAR_TUTORIAL),
            (t.stateCalculateButton, "00010", ClanWarsTutorialComponent.CLAN_WARS_CALCULATE_TUTORIAL),
            (t.stateEndButton, "00001", ClanWarsTutorialComponent.CLAN_WARS_END_TUTORIAL),
        };
        foreach (var phase in phases)
        {
            Click(phase.button);
            Shows(phase.lit, phase.key);
        }
        // With no argument Initialize takes the war state from ClanWarsManager, InWar here, and
        // lights the third selector; None maps to the search phase and InPreview to the preview
        // phase.
        t.Initialize();
        Shows("00100", ClanWarsTutorialComponent.CLAN_WARS_INWAR_TUTORIAL);
        t.Initialize(ClanWarState.None);
        Shows("10000", ClanWarsTutorialComponent.CLAN_WARS_SEARCH_TUTORIAL);
        t.Initialize(ClanWarState.InPreview);
        Shows("01000", ClanWarsTutorialComponent.CLAN_WARS_PREVIEW_TUTORIAL);
    }
}
