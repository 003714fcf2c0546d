using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameSparks.Core;
using UnityEngine;
using Xunit;

public class ResourcesTests : GameTest
{
    /// <summary>
    /// Each entry exercises one parsing rule. There is an entry with no _id, a donation whose _id
    /// lacks $oid, and a donation already consumed. There is also a seen and consumed message whose
    /// titleKey sits in nested JSON in extra, an admin change with a negative value, and a message
    /// whose extra cannot be parsed.
    /// </summary>
    const string Listing = "{\"scriptData\":{\"result\":[" +
        "{\"type\":\"OnlineMessage\",\"form\":{}},{\"_id\":{\"$oid\":\"m0\"},\"type\":\"OnlineMessage\"}," +
        "{\"_id\":{\"$oid\":\"d1\"},\"type\":\"OrbDonation\",\"form\":{\"orbColor\":\"blue\",\"orbsDonated\":5}}," +
        "{\"_id\":{},\"type\":\"OrbDonation\",\"form\":{\"timestamp\":1234,\"orbColor\":\"green\",\"orbsDonated\":3}}," +
        "{\"_id\":{\"$oid\":\"d2\"},\"type\":\"OrbDonation\",\"consumed\":true,\"form\":{\"orbColor\":\"pink\",\"orbsDonated\":9}}," +
        "{\"_id\":{\"$oid\":\"m1\"},\"type\":\"OnlineMessage\",\"seen\":true,\"consumed\":true,\"form\":{\"extra\":\"{\\\"titleKey\\\":\\\"HELLO\\\"}\"}}," +
        "{\"_id\":{\"$oid\":\"a1\"},\"type\":\"AdminChanges\",\"form\":{\"gems\":0,\"fame\":-1,\"gold\":40}}," +
        "{\"_id\":{\"$oid\":\"m2\"},\"type\":\"OnlineMessage\",\"form\":{\"extra\":\"{broken\"}}]}}";

    static FENLAREXResourcesManager BootResources()
    {
        return Boot(false, typeof(FENLAREXResourcesManager)).GetComponent<FENLAREXResourcesManager>();
    }

    /// <summary>
    /// GetPlayerMessages always gets the fixed listing. ConsumeMessage is refused only when asked.
    /// Every other request is echoed back as success.
    /// </summary>
    static GSData Answer(GSData _request, bool _consumeRefused = false)
    {
        string key = _request.GetString("eventKey");
        if (key == "GetPlayerMessages")
        {
            return GSData.FromJson(Listing);
        }
        return key == "ConsumeMessage" && _consumeRefused ? GSData.FromJson("{\"error\":{\"message\":\"refused\"}}") : GS.Echo(_request);
    }

    /// <summary>
    /// The result is read right after the call, so this relies on the callback running before
    /// GetPlayerMessages returns. If it does not, the list stays null and _success stays false.
    /// </summary>
    static List<T> Read<T>(out bool _success) where T : class
    {
        List<T> list = null;
        bool success = false;
        GameSparksManager.GetPlayerMessages<T>((_list, _ok) => { list = _list; success = _ok; });
        _success = success;
        return list;
    }

    [Fact]
    public void Resources_InitializeOverwriteIconsAndLastPayment()
    {
        FENLAREXResourcesManager manager = BootResources();
        manager.resourcesDefinition = Resources.Load<FENLAREXResourcesDefinition>("ResourcesDefinition");
        GameData data = new GameData { resources = { { "GOLD", 100 }, { "FAME", 7 } } };
        manager.Initialize(data);
        // Null data is expected to leave the earlier binding in place. The payment below still
        // debits data.
        manager.Initialize((GameData)null);
        manager.OverwriteResources((GameData)null);
        Assert.Null(manager.GetLastPayment());
        // 101 gold against 100 held is refused. The payment below then takes exactly everything:
        // 100 − 100 and 7 − 7 sum to 0.
        Assert.False(manager.TryPay(new FENLAREXResourcesCollection(ResourceTypes.GOLD, 101)));
        FENLAREXResourcesCollection fame = new FENLAREXResourcesCollection(ResourceTypes.FAME, 7);
        Assert.True(manager.TryPay(new FENLAREXResourcesCollection(ResourceTypes.GOLD, 100), fame));
        Assert.Equal(0, data.resources["GOLD"] + data.resources["FAME"]);
        FENLAREXResourcesCollection[] paid = manager.GetLastPayment();
        Assert.Equal(new[] { (ResourceTypes.GOLD, 100), (ResourceTypes.FAME, 7) }, paid.Select(p => (p.type, p.quantity)));
        // The last payment holds its own copies, not the collections passed to TryPay.
        Assert.NotSame(fame, paid[1]);

        GameData other = new GameData { resources = { { "GOLD", 3 } } };
        // Overwriting rebinds the manager, so the later add lands in other (3 + 5 = 8) and data
        // keeps its 0.
        manager.OverwriteResources(other);
        manager.TryAdd(ResourceTypes.GOLD, 5);
        Assert.Equal(8, other.resources["GOLD"]);
        Assert.Equal(0, data.resources["GOLD"]);

        Assert.All(Enum.GetValues<ResourceTypes>(), t => Assert.Equal(t, manager.GetResourceIcon(t).type));
    }

    [Fact]
    public void Resources_TryAddStopsAtCapacityUnlessAskedToExceedIt()
    {
        FENLAREXResourcesManager manager = BootResources();
        Dictionary<string, int> amounts = new Dictionary<string, int> { { "GOLD", 90 } };
        manager.Initialize(amounts, new Dictionary<string, int> { { "GOLD", 100 } });
        // With capacity 100, 90 + 30 is clipped to 100.
        manager.TryAdd(ResourceTypes.GOLD, 30);
        Assert.Equal(100, amounts["GOLD"]);
        // The exceed flag gives 100 + 30 = 130. A plain add while over capacity then leaves 130
        // unchanged.
        manager.TryAdd(ResourceTypes.GOLD, 30, null, true);
        manager.TryAdd(ResourceTypes.GOLD, 5);
        Assert.Equal(130, amounts["GOLD"]);
        // HARD_COIN has no capacity entry and no prior amount; the add creates the key with the
        // full 1200.
        manager.TryAdd(ResourceTypes.HARD_COIN, 1200);
        Assert.Equal(1200, amounts["HARD_COIN"]);
    }

    [Fact]
    public void OrbDonations_ConsumedOnTheServerThenCreditedAndSaved()
    {
        FENLAREXResourcesManager manager = BootResources();
        manager.Initialize(GameFSM.gameData);
        List<OrbDonation> received = new List<OrbDonation>();
        FENLAREXOnlineManager.Instance.AddRecievedOrbsCallback(received.Add);
        List<int> creditedAtConsume = new List<int>();
        // The resource count is recorded as each consume goes out. The expected 0 then 1 shows a
        // donation is credited only after its own consume is answered.
        GS.Responder = _request =>
        {
            if (_request.GetString("eventKey") == "ConsumeMessage")
            {
                creditedAtConsume.Add(GameFSM.gameData.resources.Count);
            }
            return Answer(_request);
        };
        GameFSM.Instance.CompleteInitBoostrap();

        // d2 is skipped because it is already consumed. The green donation has no $oid, so its id
        // is null and it keeps its form timestamp. d1's form has no timestamp, giving 0.
        Assert.Equal(new[] { ("d1", 0L, 5, OrbManager.OrbColor.BLUE), (null, 1234L, 3, OrbManager.OrbColor.GREEN) },
            received.Select(d => (d.id, d.timestamp, d.amount, d.orbColor)));
        List<GSData> consumes = GS.Requests.Where(r => r.GetString("eventKey") == "ConsumeMessage").ToList();
        Assert.Equal("d1", consumes[0].GetString("messageId"));
        // A donation without an id is consumed by timestamp and message type instead of messageId.
        Assert.Equal((1234L, "OrbDonation"), (consumes[1].GetLong("timestamp").Value, consumes[1].GetString("messageType")));
        Assert.Equal(new[] { 0, 1 }, creditedAtConsume);
        // Each orb colour is credited under its own clan orb resource key.
        Assert.Equal(new Dictionary<string, int> { { "CLAN_BLUE_ORB", 5 }, { "CLAN_GREEN_ORB", 3 } }, GameFSM.gameData.resources);
        string save = File.ReadAllText(Path.Combine(Application.persistentDataPath, "savegame.json"));
        Assert.Contains("\"CLAN_GREEN_ORB\":3", save);
    }

    [Fact]
    public void OrbDonations_RefusedConsumeCreditsNothing()
    {
        BootResources().Initialize(GameFSM.gameData);
        GS.Responder = _request => Answer(_request, true);
        // With every consume refused, nothing is credited and no save file is written.
        GameFSM.Instance.CompleteInitBoostrap();
        Assert.Empty(GameFSM.gameData.resources);
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "savegame.json")));
    }

    [Fact]
    public void PlayerMessages_ParsesMessagesAndAdminChangesAndErrors()
    {
        GS.Responder = _request => Answer(_request);
        // Only m1 survives. The entry without _id, m0 with no form, and m2 with broken extra are
        // all expected to be dropped.
        OnlineMessage message = Read<OnlineMessage>(out bool success).Single();
        Assert.True(success);
        Assert.Equal(("m1", "HELLO", true, true), (message.id, message.titleKey, message.seen, message.actionPerformed));
        Dictionary<string, object> changes = Read<Dictionary<string, object>>(out success).Single();
        // The admin change keeps gems at 0 and the id, but fame at −1 is absent.
        Assert.Equal(new Dictionary<string, object> { { "id", "a1" }, { "gems", 0 }, { "gold", 40 } }, changes);

        // On an error response the callback gets an empty list, not null, and false.
        GS.Responder = _request => GSData.FromJson("{\"error\":{\"message\":\"down\"}}");
        Assert.Empty(Read<OnlineMessage>(out success));
        Assert.False(success);
    }
}
