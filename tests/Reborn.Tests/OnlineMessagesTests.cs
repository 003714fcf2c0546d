/*
 * Tests the admin tools that send online messages over GameSparks: OnlineMessagesAdminMenu, which
 * fills a message from a shipped template, and OnlineMessagingMenu, which builds one from raw
 * fields. Fill wires a menu's UI fields by reflection. Typed writes dates in the text format both
 * menus parse, and Sent decodes the message payload of the last GameSparks request. LoginAdmin
 * brings the admin menu to its messages screen before each admin test.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GameSparks.Core;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineMessagesTests : GameTest
{
    /// <summary>
    /// Gives each public GameObject field, and each public field whose type is in UnityEngine.UI, a
    /// new object of its own named after the field. Fields of any other type stay as they are.
    /// </summary>
    private static void Fill(Component _target)
    {
        foreach (FieldInfo field in _target.GetType().GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(_target, new GameObject(field.Name));
            }
            else if (field.FieldType.Namespace == "UnityEngine.UI")
            {
                field.SetValue(_target, new GameObject(field.Name).AddComponent(field.FieldType));
            }
        }
    }

    /// <summary>
    /// The invariant culture with no zero padding matches the format the menus parse, so minute 7
    /// is written as "7".
    /// </summary>
    private static string Typed(DateTime _date)
    {
        return _date.ToString("d/M/yyyy H:m:s", CultureInfo.InvariantCulture);
    }

    private static OnlineMessage Sent()
    {
        return JsonConvert.DeserializeObject<OnlineMessage>(GS.Requests.Last().GetString("message"));
    }

    /// <summary>
    /// Boots offline and builds the menu. The player-ids field is moved under its own row, because
    /// the menu shows or hides that parent row rather than the field itself.
    /// </summary>
    private static OnlineMessagesAdminMenu LoginAdmin(bool _preview)
    {
        Boot(false);
        OnlineMessagesAdminMenu admin = Make<OnlineMessagesAdminMenu>(m =>
        {
            Fill(m);
            m.sendButton = MakeButton();
            m.playerIds.transform.SetParent(new GameObject("idsRow").transform, false);
            m.templateToShowSelectedMessage = Make<OnlineMessagesAdminMenuMessageInfo>(Fill, m.messagesScreen.transform);
        });
        Action login = _preview ? admin.LoginPreview : admin.LoginLive;
        // The first login gets an error reply and the second succeeds, so a failed login still
        // allows a retry.
        GS.Responder = r => GSData.FromJson("{\"error\":{}}");
        login();
        GS.Responder = GS.Echo;
        login();
        Engine.Frame();
        return admin;
    }

    private static void Pick(OnlineMessagesAdminMenu _admin, string _name)
    {
        // Picks the option whose text matches the given name; if none matches, FindIndex returns
        // -1.
        _admin.dropdown.value = _admin.dropdown.options.FindIndex(o => o.text == _name);
    }

    [Fact]
    public void AdminMenu_LogsInListsTheShippedMessagesAndSendsThePickedGift()
    {
        // Etc zones invert the sign, so Etc/GMT-5 is UTC+5. A non-UTC local zone makes the
        // local-to-UTC conversion of the expiry visible.
        Environment.SetEnvironmentVariable("TZ", "Etc/GMT-5");
        TimeZoneInfo.ClearCachedData();
        OnlineMessagesAdminMenu admin = LoginAdmin(true);
        Assert.True(GameSparksSettings.PreviewBuild);
        Assert.False(admin.initialScreen.activeSelf);
        Assert.True(admin.messagesScreen.activeSelf);
        Assert.Equal("Select a Mesagge", admin.dropdown.options[0].text);
        // Sorted, because the order of the shipped templates is not asserted.
        Assert.Equal(new[] { "GiftMessage", "InfoMessage", "UrlMessage" }, admin.dropdown.options.Skip(1).Select(o => o.text).OrderBy(n => n));
        // The default expiry is seven days after the default delivery date.
        DateTime delivery = DateTime.ParseExact(admin.deliveryDate.text, "d/M/yyyy H:m:s", CultureInfo.InvariantCulture);
        Assert.Equal(Typed(delivery.AddDays(7)), admin.dateOfExpiry.text);
        Assert.False(admin.templateToShowSelectedMessage.gameObject.activeSelf);

        Pick(admin, "GiftMessage");
        OnlineMessagesAdminMenuMessageInfo info = admin.templateToShowSelectedMessage;
        Assert.True(info.gameObject.activeSelf);
        Assert.Equal(new[] { "MSG_GIFT_TITLE", "MSG_GIFT_TEXT", "MSG_SOURCE_STUDIO", "GIFT", "INDIVIDUAL" }, new[] { info.title.text, info.message.text, info.source.text, info.type.text, info.target.text });
        Assert.True(info.push.isOn && !info.auto.isOn);
        Assert.True(admin.playerIds.transform.parent.gameObject.activeSelf);
        Assert.False(admin.groupId.gameObject.activeSelf);

        bool disabledWhileSending = false;
        // Records whether the send button was disabled while the request was in flight.
        GS.Responder = r => { disabledWhileSending = !admin.sendButton.Button.interactable; return GS.Echo(r); };
        admin.playerIds.text = "p1,p2";
        int requests = GS.Requests.Count;
        Click(admin.sendButton);
        Assert.Equal(requests + 1, GS.Requests.Count);
        Assert.Equal("SendOnlineMessage", GS.Requests.Last().GetString("eventKey"));
        OnlineMessage sent = Sent();
        Assert.Equal(("MSG_GIFT_TITLE", "MSG_GIFT_TEXT", "MSG_SOURCE_STUDIO", "p1,p2"), (sent.titleKey, sent.descriptionKey, sent.source, sent.targetPlayerIds));
        Assert.Equal((OnlineMessageType.TYPE_GIFT, OnlineMessageTarget.TARGET_INDIVIDUAL, "Chests/WoodenChest"), (sent.messageType, sent.messageTarget, sent.chestModelPath));
        // A gift's body is JSON carrying its chest model path, which is also sent as its own
        // field.
        Assert.Equal("{\"chestModelPath\":\"Chests/WoodenChest\"}", sent.body);
        // The expiry typed in local time is sent converted to UTC.
        Assert.Equal(TimeZoneInfo.ConvertTimeToUtc(delivery.AddDays(7)), sent.dateOfExpiry);
        Assert.True(sent.deliveryDate <= DateTime.UtcNow);
        Assert.True(disabledWhileSending);
        Assert.True(admin.sendButton.Button.interactable);
        Assert.Equal(Color.green, admin.infoMessage.color);
        Assert.Contains("WoodenChest", admin.infoMessage.text);
    }

    [Fact]
    public void AdminMenu_ChecksTheDatesShowsErrorsInRedAndRefillsTheDates()
    {
        OnlineMessagesAdminMenu admin = LoginAdmin(false);
        Assert.False(GameSparksSettings.PreviewBuild);
        Pick(admin, "UrlMessage");
        Assert.Equal(("URL", "GROUP"), (admin.templateToShowSelectedMessage.type.text, admin.templateToShowSelectedMessage.target.text));
        Assert.True(admin.groupId.gameObject.activeSelf);
        Assert.False(admin.playerIds.transform.parent.gameObject.activeSelf);
        int requests = GS.Requests.Count;

        // Both attempts are rejected locally: first an expiry already past, then an expiry before
        // delivery. Neither sends a request.
        admin.deliveryDate.text = Typed(DateTime.UtcNow.AddDays(-3));
        admin.dateOfExpiry.text = Typed(DateTime.UtcNow.AddHours(-1));
        Click(admin.sendButton);
        admin.deliveryDate.text = Typed(DateTime.UtcNow.AddDays(3));
        admin.dateOfExpiry.text = Typed(DateTime.UtcNow.AddDays(2));
        Click(admin.sendButton);
        Assert.Equal(requests, GS.Requests.Count);

        DateTime expiry = DateTime.UtcNow.AddDays(5).Date;
        admin.dateOfExpiry.text = Typed(expiry);
        admin.groupId.text = "vip";
        // A server error turns the info text red and shows the server's message. The date fields
        // are refilled even after the failure.
        GS.Responder = r => GSData.FromJson("{\"error\":{\"message\":\"denied\"}}");
        Click(admin.sendButton);
        OnlineMessage sent = Sent();
        Assert.Equal(("https://example.com/news", "vip", OnlineMessageType.TYPE_URL), (sent.body, sent.targetGroupId, sent.messageType));
        Assert.Equal(expiry, sent.dateOfExpiry);
        Assert.Equal(Color.red, admin.infoMessage.color);
        Assert.Contains("denied", admin.infoMessage.text);
        Assert.NotEqual(Typed(expiry), admin.dateOfExpiry.text);
    }

    [Fact]
    public void MessagingMenu_ListsTheEnumsShowsTheTargetFieldAndSendsFromStudioSupport()
    {
        Boot(false);
        OnlineMessagingMenu menu = Make<OnlineMessagingMenu>(Fill);
        Engine.Frame();
        (bool, bool, bool) Shown() => (menu.playerIds.gameObject.activeSelf, menu.groupId.gameObject.activeSelf, menu.customTargetQuery.gameObject.activeSelf);
        // Both dropdowns list the enum names in declaration order, so the indices below follow
        // that order.
        Assert.Equal(Enum.GetNames(typeof(OnlineMessageType)), menu.messageTypeDropdown.options.Select(o => o.text));
        Assert.Equal(Enum.GetNames(typeof(OnlineMessageTarget)), menu.messageTargetDropdown.options.Select(o => o.text));
        // Target index 1 shows only the group field, 3 only the custom query, and 2 only the
        // player ids.
        menu.messageTargetDropdown.value = 1;
        Assert.Equal((false, true, false), Shown());
        menu.messageTargetDropdown.value = 3;
        Assert.Equal((false, false, true), Shown());
        menu.messageTargetDropdown.value = 2;
        Assert.Equal((true, false, false), Shown());

        // Nine in the morning tomorrow, local time, is expected to be sent converted to UTC.
        DateTime delivery = DateTime.Now.AddDays(1).Date.AddHours(9);
        menu.messageTypeDropdown.value = 2;
        menu.deliveryDate.text = Typed(delivery);
        menu.dateOfExpiry.text = Typed(delivery.AddDays(2));
        menu.titleKey.text = "T";
        menu.jsonBody.text = "https://example.com";
        // Line breaks between player ids are removed, so "a", newline, "b" is sent as "ab".
        menu.playerIds.text = "a" + Environment.NewLine + "b";
        menu.sendMessageButton.onClick.Invoke();
        OnlineMessage sent = Sent();
        Assert.Equal(("Studio Support", "ab", "T", "https://example.com"), (sent.source, sent.targetPlayerIds, sent.titleKey, sent.body));
        Assert.Equal((OnlineMessageType.TYPE_URL, OnlineMessageTarget.TARGET_INDIVIDUAL, true), (sent.messageType, sent.messageTarget, sent.hasToPushNotifications));
        Assert.Equal(delivery.ToUniversalTime(), sent.deliveryDate);
        Assert.NotEqual(Typed(delivery), menu.deliveryDate.text);

        int requests = GS.Requests.Count;
        // An expiry a minute in the past sends nothing.
        menu.dateOfExpiry.text = Typed(DateTime.Now.AddMinutes(-1));
        menu.sendMessageButton.onClick.Invoke();
        Assert.Equal(requests, GS.Requests.Count);
    }
}
