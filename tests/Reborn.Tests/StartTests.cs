/*
 * Covers start-up and several small UI components. The boot fact follows the GameFSM state machine
 * through online initialization into the city, and another shows that a refused login stays in
 * Loading. The rest make one component each with Make, set the fields it needs, and check its text
 * or active state. They cover localized dialog lines, a login-flag switch, a sync window driven by
 * state changes, a building unlock row, and a curve smoother.
 */
using System.Collections.Generic;
using FSM;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void Start_BootGoesOnlineAnnouncesItAndReachesTheCity()
    {
        List<string> seen = new List<string>();
        GameFSM.OnOnlineInitialized += Announce;
        void Announce() { seen.Add("online"); }
        // The state change handler is attached in Make's setup, so the initial Loading state is
        // recorded too. One frame then runs online initialization, whose event fires between
        // Loading and City.
        GameFSM fsm = Make<GameFSM>(f => f.fsm.OnStateChange += (_old, _new) => seen.Add(_new.name), null);
        fsm.gameObject.AddComponent<FENLAREXOnlineManager>();
        fsm.gameObject.AddComponent<HelpShiftManager>();
        Assert.Equal(GameFSM.GameStates.Loading, fsm.ActualGameState());
        Engine.Frame();
        // The event is static, so the handler is removed before other facts run.
        GameFSM.OnOnlineInitialized -= Announce;
        Assert.Equal(new[] { "Loading", "online", "City" }, seen);
        Assert.Equal(GameFSM.GameStates.City, fsm.ActualGameState());
        Assert.Equal("local-player", GameFSM.userSaveGame.GetUserInfo().GetUserId(false));
        Assert.Equal("local-player", Helpshift.HelpshiftSdk.getInstance().UserIdentifier);
    }

    [Fact]
    public void Start_FailedLoginStaysInLoading()
    {
        // Every request is answered with an auth error, so boot never leaves Loading.
        GameSparks.Core.GS.Responder = _request => GameSparks.Core.GSData.FromJson("{\"error\":{\"auth\":\"refused\"}}");
        GameFSM fsm = Boot();
        Assert.Equal(GameFSM.GameStates.Loading, fsm.ActualGameState());
    }

    [Fact]
    public void CombatDialog_ShowsTheLocalizedLineAndUnknownKeysAsThemselves()
    {
        CombatDialogContainer dialog = Make<CombatDialogContainer>(d => d.text = d.gameObject.AddComponent<Text>());
        dialog.Init("COMBAT_DIALOG_GREETING");
        Assert.Equal("Ready to fight?", dialog.text.text);
        // A key with no localized line is shown as the key itself.
        dialog.Init("NO_SUCH_KEY");
        Assert.Equal("NO_SUCH_KEY", dialog.text.text);
    }

    [Fact]
    public void DisableIfFacebookDisabled_HidesOnlyWhenLoginIsOff()
    {
        GameFSM fsm = Boot(false);
        DisableIfFacebookDisabled shown = Make<DisableIfFacebookDisabled>();
        Assert.True(shown.gameObject.activeSelf);
        // Only a component made after enableFacebookLogin is false hides itself.
        fsm.enableFacebookLogin = false;
        DisableIfFacebookDisabled hidden = Make<DisableIfFacebookDisabled>();
        Assert.False(hidden.gameObject.activeSelf);
    }

    [Fact]
    public void SyncWindow_ShowsItsTextsAndClosesOnOnlineOrOnLoading()
    {
        GameFSM fsm = Boot(false);
        SyncWindow window = Make<SyncWindow>(w =>
        {
            w.title = w.gameObject.AddComponent<Text>();
            w.msg = new GameObject("msg").AddComponent<Text>();
        });
        Assert.False(window.gameObject.activeSelf);
        window.Open("Syncing", "Please wait");
        Assert.True(window.gameObject.activeSelf);
        Assert.Equal("Syncing Please wait", window.title.text + " " + window.msg.text);
        // CompleteInitBoostrap closes the window. A change to the world map leaves it open, while
        // entering the loading state closes it.
        fsm.CompleteInitBoostrap();
        Assert.False(window.gameObject.activeSelf);

        window.Open("Syncing", "Again");
        fsm.fsm.ChangeState(fsm.worldMapState);
        Assert.True(window.gameObject.activeSelf);
        fsm.fsm.ChangeState(fsm.loadingState);
        Assert.False(window.gameObject.activeSelf);
    }

    [Fact]
    public void UnlockHqBuilding_ShowsNewOrTheQuantityAndTheIcon()
    {
        Sprite sprite = new Sprite();
        Building building = Make<Building>(b => b.iconBuilding = sprite);
        FENLAREXUnlockHqBuilding row = Make<FENLAREXUnlockHqBuilding>(r =>
        {
            r.icon = r.gameObject.AddComponent<Image>();
            r.infoLabel = new GameObject("label").AddComponent<Text>();
        });
        // With true the label reads New! whatever the count. With false it shows the count with a
        // plus sign.
        row.Initialize(building, 2, true);
        Assert.Equal("New!", row.infoLabel.text);
        Assert.Same(sprite, row.icon.sprite);
        row.Initialize(building, 2, false);
        Assert.Equal("+2", row.infoLabel.text);
    }

    [Fact]
    public void Curver_ReturnsPointsTimesSmoothnessFromFirstToLast()
    {
        Vector3[] control = { new Vector3(0, 0, 0), new Vector3(1, 2, 0), new Vector3(2, 2, 0), new Vector3(3, 0, 0) };
        // Four control points with smoothness 3 give 4 × 3 = 12 points that start and end at the
        // first and last control points. Smoothness 0.2 still gives 4 points here.
        Vector3[] curve = Curver.MakeSmoothCurve(control, 3f);
        Assert.Equal(12, curve.Length);
        Assert.Equal(control[0], curve[0]);
        Assert.Equal(control[3], curve[11]);
        Assert.Equal(4, Curver.MakeSmoothCurve(control, 0.2f).Length);
    }
}
