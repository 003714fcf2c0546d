/*
 * Checks the window stack and the screens built on it. Opening a window hides the one below and
 * turns off the main camera, closing reopens it, and popups sit on top without being pushed.
 * Window builds a window whose background has a button, a RebornButton and a render texture
 * backdrop, plus a close button, so background sharing, background clicks and close clicks can all
 * be tested. Tabs, update news and the storehouse use the same windows. The storehouse facts share
 * OpenStorehouse, which boots the game, builds a storehouse building and its window with slot
 * templates, fills the consumable inventory and opens it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WindowsTests : GameTest
{
    static T Window<T>(bool _popUp = false) where T : FENLAREXWindow
    {
        GameObject background = new GameObject("Background");
        background.AddComponent<Button>();
        background.AddComponent<RebornButton>();
        background.AddComponent<RenderTextureBackground>().imageRT = background.AddComponent<RawImage>();
        // The background object serves as a template: each window holds a clone of it, which the
        // Background(Clone) lookup relies on.
        return Make<T>(w => { w.background = background; w.closeButton = MakeButton(w.transform); w.popUpWindow = _popUp; });
    }

    /// <summary>
    /// Searches inactive children too, so the backdrop image is found after it is disabled.
    /// </summary>
    static RawImage Rt(FENLAREXWindow _window) => _window.GetComponentInChildren<RawImage>(true);

    [Fact]
    public void WindowStack_HidesTheOneBelowReopensItOnCloseAndTogglesTheCamera()
    {
        Camera camera = Make<CameraBehaviour>(c => c.mainCamera = c.gameObject.AddComponent<Camera>()).mainCamera;
        FENLAREXWindow a = Window<FENLAREXContainedWindow>(), b = Window<FENLAREXContainedWindow>();
        // Only a gets a texture; when b opens above it, b shows the same texture object.
        Rt(a).texture = new RenderTexture(4, 4, 0);
        a.Open();
        Assert.False(camera.enabled);
        b.Open();
        Assert.False(a.gameObject.activeSelf);
        Assert.Same(Rt(a).texture, Rt(b).texture);
        Assert.Equal(2, FENLAREXWindow.GetOpenedWindows());
        b.Close();
        Assert.True(a.gameObject.activeSelf);
        Assert.Same(a, FENLAREXWindow.GetCurrentOpenedWindow());
        Assert.False(camera.enabled);
        // Closing the last window turns the camera back on and disables the backdrop image.
        a.Close();
        Assert.True(camera.enabled);
        Assert.False(Rt(a).enabled);
        Assert.Equal(0, FENLAREXWindow.GetOpenedWindows());
        // A popup opened alone leaves the camera on after closing. Opened over a normal window, it
        // leaves the camera off.
        FENLAREXWindow popup = Window<FENLAREXContainedWindow>(true);
        popup.Open();
        popup.Close();
        Assert.True(camera.enabled);
        a.Open();
        popup.Open();
        popup.Close();
        Assert.False(camera.enabled);
    }

    [Fact]
    public void WindowStack_PopupIsNotPushedCloseAllBackgroundAndCloseButtonClose()
    {
        FENLAREXWindow a = Window<FENLAREXContainedWindow>(), b = Window<FENLAREXContainedWindow>(), popup = Window<FENLAREXContainedWindow>(true);
        a.Open();
        b.Open();
        popup.Open();
        // A popup neither hides b nor becomes the current window.
        Assert.True(popup.IsOpened && b.gameObject.activeSelf);
        Assert.Same(b, FENLAREXWindow.GetCurrentOpenedWindow());
        FENLAREXWindow.CloseAll();
        Assert.Equal(0, FENLAREXWindow.GetOpenedWindows());
        Assert.False(a.gameObject.activeSelf || b.gameObject.activeSelf);
        a.Open();
        b.Open();
        // Clicking the top window's cloned background closes both a and b.
        Click(b.transform.Find("Background(Clone)").GetComponent<RebornButton>());
        Assert.False(a.gameObject.activeSelf || b.gameObject.activeSelf);
        a.Open();
        Click(a.closeButton);
        Assert.Equal(0, FENLAREXWindow.GetOpenedWindows());
        a.Open();
        b.Open();
        // CloseAll(b) closes everything except b, which stays current and alone on the stack.
        FENLAREXWindow.CloseAll(b);
        Assert.Same(b, FENLAREXWindow.GetCurrentOpenedWindow());
        Assert.Equal(1, FENLAREXWindow.GetOpenedWindows());
        Assert.False(a.gameObject.activeSelf);
    }

    [Fact]
    public void Tabs_TabWindowOpensOnTheFirstTabAndATabLocksWhenSelected()
    {
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        // Tab contents are children of an inactive object, so they start closed.
        FENLAREXTabWindow window = Make<FENLAREXTabWindow>(w =>
        {
            w.windows = new[] { Child<FENLAREXContainedWindow>(prefabs.transform), Child<FENLAREXContainedWindow>(prefabs.transform) };
            w.buttons = new[] { MakeButton(w.transform), MakeButton(w.transform) };
            w.buttons.ToList().ForEach(b => b.gameObject.AddComponent<Image>());
            w.colorForSelectedButtons = Color.red;
        });
        window.Open();
        Assert.True(window.windows[0].IsOpened && !window.windows[1].IsOpened);
        // Selecting a tab opens its window only, paints its button in the selected color and makes
        // it non-interactable, while the other button stays clickable.
        Click(window.buttons[1]);
        Assert.True(!window.windows[0].IsOpened && window.windows[1].IsOpened);
        Assert.Equal(Color.red, window.buttons[1].GetComponent<Image>().color);
        Assert.False(window.buttons[1].Button.interactable);
        Assert.True(window.buttons[0].Button.interactable);

        FENLAREXTab tab = Make<FENLAREXTab>(t =>
        {
            // onTab and offTab are private, so reflection sets each to its own child object.
            foreach (string field in new[] { "onTab", "offTab" })
            {
                typeof(FENLAREXTab).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(t, Child<Text>(t.transform).gameObject);
            }
            t.btn = MakeButton(t.transform);
        });
        // Turning the tab on locks its button, and turning it off unlocks it.
        tab.toggle = true;
        Assert.True(tab.toggle);
        Assert.False(tab.btn.Button.interactable);
        tab.toggle = false;
        Assert.False(tab.toggle);
        Assert.True(tab.btn.Button.interactable);
    }

    [Fact]
    public void UpdateNews_OpensOncePerIdSavesItAndMoreInfoOpensItsAddress()
    {
        UpdateNewsWindow news = Make<UpdateNewsWindow>(w =>
        {
            w.id = "news-2";
            w.moreInfoUrl = "https://example.com/news";
            w.content = Child<Image>(w.transform).rectTransform;
            w.moreInfo = MakeButton(w.transform);
        });
        // The first call opens the window and saves its id. After closing, a second call finds
        // that id saved and leaves the window closed.
        UpdateNewsWindow.OpenAutomaticallyIfNeeded();
        Assert.True(news.IsOpened);
        Assert.Equal("news-2", GameFSM.userSaveGame.currentUpdateNewsWindowId);
        // More info asks the engine to open the window's address.
        Click(news.moreInfo);
        Assert.Equal(new[] { "https://example.com/news" }, Engine.OpenedURLs);
        news.Close(false);
        UpdateNewsWindow.OpenAutomaticallyIfNeeded();
        Assert.False(news.IsOpened);
    }

    static ConsumableItemData Item(string _name) => new ConsumableItemData { objPath = "Items/Consumables/" + _name };

    FENLAREXStorehouseWindow store;
    Building building;

    /// <summary>
    /// _level picks the capacity from maxItemsAllowed: level 2 gives 20 and level 1 gives 10 in
    /// these facts. _thumbnails is passed on as itemsToShowThumbnailInOpen.
    /// </summary>
    void OpenStorehouse(int _level, int _thumbnails)
    {
        Boot(true, typeof(EventTracker), typeof(FENLAREXConsumableItemManager), typeof(BoosterManager));
        building = Make<Building>(b => { b.level = _level; b.gameObject.AddComponent<Storehouse>().maxItemsAllowed = new[] { 10, 20, 30 }; });
        store = Make<FENLAREXStorehouseWindow>(w =>
        {
            w.scrollRect = Child<ScrollRect>(w.transform).transform;
            w.gridTransform = new GameObject("Grid").transform;
            w.gridTransform.SetParent(w.scrollRect, false);
            w.buttons = new[] { MakeButton(w.transform), MakeButton(w.transform) };
            w.capacity = Child<Text>(w.transform);
            w.capacity.gameObject.AddComponent<CustomLocalization>().key = "STOREHOUSE_CAPACITY";
            w.emptyPrefab = Make<FENLAREXEmptySlot>(e => { e.lockPanel = new GameObject("Lock"); e.lockPanel.transform.SetParent(e.transform, false); e.unlockText = Child<Text>(e.transform); });
            w.filledTemplate = Make<FENLAREXConsumableStorehouseSlotBase>(s =>
            {
                s.icon = Child<SlotIcon>(s.transform);
                s.icon.gameObject.AddComponent<ScrollAutoHideElement>().viewport = (RectTransform)w.scrollRect;
                s.useButton = MakeButton(s.transform);
                s.sellButton = MakeButton(s.transform);
                s.recoverButton = MakeButton(s.transform);
            });
            w.boosterConflictWindow = Make<FENLAREXStorehouseConflictWindow>(c => c.message = Child<Text>(c.transform));
            w.boosterConflictWindow.gameObject.SetActive(false);
            w.slots = new List<FENLAREXSlotUI>();
            w.itemsToShowThumbnailInOpen = _thumbnails;
        });
        // Four inventory items plus one overflow potion make the five filled slots.
        GameFSM.gameData.inventoryConsumable.items.AddRange(new[] { Item("PotionR1"), Item("BoosterGoldShort"), Item("PotionR3"), Item("BoosterGoldLong") });
        GameFSM.gameData.inventoryConsumable.overflowItems.Add(Item("PotionR1"));
        store.Open(building);
    }

    FENLAREXConsumableStorehouseSlotBase Filled(int _index) => (FENLAREXConsumableStorehouseSlotBase)store.slots[_index];

    [Fact]
    public void Storehouse_ListsBoostersThenPotionsByRarityThenEmptyAndLockedSlots()
    {
        OpenStorehouse(2, 2);
        // Boosters come first, long before short, then potions from R3 down to R1, with the
        // overflow potion listed among them.
        string[] shown = Enumerable.Range(0, 5).Select(i => Filled(i).icon.transform.GetChild(0).name).ToArray();
        Assert.Equal(new[] { "BoosterGoldLong(Clone)", "BoosterGoldShort(Clone)", "PotionR3(Clone)", "PotionR1(Clone)", "PotionR1(Clone)" }, shown);
        List<FENLAREXEmptySlot> empty = store.slots.Skip(5).Cast<FENLAREXEmptySlot>().ToList();
        // 26 empty slots follow the five filled ones: the first 16 are open, the last 10 are
        // locked and name the next level.
        Assert.Equal(26, empty.Count);
        Assert.Equal(16, empty.Count(e => !e.lockPanel.activeSelf));
        Assert.True(empty.Skip(16).All(e => e.lockPanel.activeSelf && e.unlockText.text == "Unlocked at level 3"));
        Assert.Equal("Capacity 5/20", store.capacity.text);
        Assert.Equal(Color.white, store.capacity.color);
        // buttons[1] is the recover button, hidden while nothing waits to be recovered.
        Assert.False(store.buttons[1].gameObject.activeSelf);
        store.Close();
        GameFSM.gameData.inventoryConsumable.overflowItems.AddRange(Enumerable.Repeat(Item("PotionR1"), 16));
        building.level = 1;
        store.Open();
        // Sixteen more overflow potions at level 1 give 21 of 10, shown in red. The 26 empty slots
        // are still added after the 21 filled ones.
        Assert.Equal("Capacity 21/10", store.capacity.text);
        Assert.Equal(Color.red, store.capacity.color);
        Assert.Equal(21 + 26, store.slots.Count);
    }

    [Fact]
    public void Storehouse_SellRecoverBoosterConflictAndCloseDropsRecoverItems()
    {
        OpenStorehouse(2, 0);
        FENLAREXSlotUI firstEmpty = store.slots[5];
        // Selling the R3 potion keeps 31 slots: a new empty slot takes list index 4 and sibling
        // index 4, ahead of the earlier first empty slot, and the game is saved.
        Click(Filled(2).sellButton);
        Assert.Equal(31, store.slots.Count);
        Assert.IsType<FENLAREXEmptySlot>(store.slots[4]);
        Assert.Same(firstEmpty, store.slots[5]);
        Assert.Equal(4, store.slots[4].transform.GetSiblingIndex());
        Assert.Equal("Capacity 4/20", store.capacity.text);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "savegame.json")));

        // Using the long gold booster drops the count to 3. Using the short one while it is active
        // opens the conflict window with its message.
        Click(Filled(0).useButton);
        Assert.Equal("Capacity 3/20", store.capacity.text);
        Click(Filled(1).useButton);
        Assert.True(store.boosterConflictWindow.gameObject.activeSelf);
        Assert.Equal("A gold booster is already active.", store.boosterConflictWindow.message.text);

        // With two recover items, the recover button lists only them. Recovering one leaves one
        // grid child and raises the count to 4; recovering the second returns to the full 5 + 26
        // list and hides the button.
        GameFSM.gameData.inventoryConsumable.recoverItems.AddRange(new[] { Item("PotionR3"), Item("PotionR1") });
        store.Open();
        Click(store.buttons[1]);
        Assert.Equal(2, store.slots.Count);
        Click(Filled(0).recoverButton);
        Assert.Equal(1, store.gridTransform.childCount);
        Assert.Equal("Capacity 4/20", store.capacity.text);
        Click(Filled(0).recoverButton);
        Assert.Equal(5 + 26, store.slots.Count);
        Assert.Equal(5 + 26, store.gridTransform.childCount);
        Assert.Equal("Capacity 5/20", store.capacity.text);
        Assert.False(store.buttons[1].gameObject.activeSelf);
        // Closing clears any items still waiting to be recovered.
        GameFSM.gameData.inventoryConsumable.recoverItems.Add(Item("PotionR1"));
        store.Close();
        Assert.Empty(GameFSM.gameData.inventoryConsumable.recoverItems);
    }
}
