/*
 * Builds and keeps up the storehouse's scrolling grid of consumable slots for one building.
 * Open(Building) stores the building and its Storehouse, destroys the old slots and starts a fresh
 * slot list before the base open. LoadGrid then fills the grid for a category: category 0 shows
 * regular plus overflow items, followed by empty slots up to the highest level's capacity, and
 * category 1 shows recoverable items. The slots list follows grid order; CleanGrid destroys what
 * it holds and the refresh helpers walk it. While enabled, the window listens to static slot and
 * booster events, so a sale or recovery updates the list, the capacity text and the saved game in
 * place.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class FENLAREXStorehouseWindow : FENLAREXGridWindow
{
    /// <summary>
    /// Cloned for every free or still-locked position after the filled slots in category 0.
    /// </summary>
    public FENLAREXEmptySlot emptyPrefab;
    /// <summary>
    /// Template cloned once per item; it stays inactive except while LoadGrid instantiates from it.
    /// </summary>
    public FENLAREXConsumableStorehouseSlotBase filledTemplate;

    public Text capacity;
    public Text storehouseLevel;

    /// <summary>
    /// How many of the first sorted slots get ShowIcon when the grid loads; 0 shows none at that
    /// point.
    /// </summary>
    public int itemsToShowThumbnailInOpen;

    /// <summary>
    /// Every slot in the grid, filled slots first and then empty ones, in the same order as the
    /// grid's children; Open(Building) replaces it with a new list.
    /// </summary>
    public List<FENLAREXSlotUI> slots;

    public Transform scrollRect;

    public FENLAREXStorehouseConflictWindow boosterConflictWindow;

    public delegate void VoidDelegate();
    public event VoidDelegate OnStorehouseWindowOpen;

    Building myBuilding;
    Storehouse storeHouse;

    GenericItemData myItem;

    /// <summary>
    /// Capacity at the last index of maxItemsAllowed, the highest storehouse level, so category 0
    /// lays out that many positions even when most of them are still locked.
    /// </summary>
    int lastLevelCapacity;

    public void Init()
    {

    }

    void OnDestroy()
    {

    }

    /// <summary>
    /// Subscribing on enable and unsubscribing on disable keeps the static events from calling into
    /// a window that is not shown, and from keeping it referenced after it closes.
    /// </summary>
    protected override void OnEnable()
    {
        BindEvents();
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        UnBindEvents();
        base.OnDisable();
    }

    protected void BindEvents()
    {
        // These events are static and shared by all slots, so one subscription here covers every
        // slot in the grid.
        FENLAREXConsumableStorehouseSlotBase.OnBoosterConflictSelected += OpenConflictWindow;
        FENLAREXConsumableStorehouseSlotBase.OnConsumableSold += FENLAREXConsumableStorehouseSlotBase_OnConsumableSold;
        FENLAREXConsumableStorehouseSlotBase.OnConsumableRecovered += FENLAREXConsumableStorehouseSlotBase_OnConsumableRecovered;

        BoosterManager.OnBoosterActive += BoosterManager_OnBoosterActive;

    }

    protected void UnBindEvents()
    {
        FENLAREXConsumableStorehouseSlotBase.OnBoosterConflictSelected -= OpenConflictWindow;
        FENLAREXConsumableStorehouseSlotBase.OnConsumableSold -= FENLAREXConsumableStorehouseSlotBase_OnConsumableSold;
        FENLAREXConsumableStorehouseSlotBase.OnConsumableRecovered -= FENLAREXConsumableStorehouseSlotBase_OnConsumableRecovered;

        BoosterManager.OnBoosterActive -= BoosterManager_OnBoosterActive;
    }

    /// <summary>
    /// Reopens with the last building. myBuilding is only set by Open(Building), so calling this
    /// before that throws a NullReferenceException at GetComponent.
    /// </summary>
    public override void Open()
    {
        Open(myBuilding);
    }

    /// <summary>
    /// Adds one slot per item of the category in sorted order, then pads category 0 with empty
    /// slots. It adds to whatever slots already exist and does not call CleanGrid. Any other
    /// category leaves itemsToLoad null, which GetListTypeSort turns into an empty list, so no
    /// slots are added.
    /// </summary>
    public override void LoadGrid(int _category)
    {
        List<ConsumableItemData> itemsToLoad = null;
        int endIndex = 0;
        int consumablesAmount = 0;

        bool isSoulsStone = false;

        switch (_category)
        {
            case 0:
                itemsToLoad = GameFSM.gameData.inventoryConsumable.GetAllItems();
                // Counted before the overflow items are appended, so it covers only regular items
                // and marks where the empty slots begin.
                consumablesAmount = itemsToLoad.Count;
                itemsToLoad.AddRange(GameFSM.gameData.inventoryConsumable.GetAllOverflowItems());
                endIndex = lastLevelCapacity;
                isSoulsStone = false;
                break;

            case 1:
                itemsToLoad = GameFSM.gameData.inventoryConsumable.GetAllRecoverItems();
                consumablesAmount = itemsToLoad.Count;
                endIndex = 12; //Recover Capacity
                // Passed to every slot's Initialize; it is true only for the recover list.
                isSoulsStone = true;
                break;
        }

        //Update capacity text
        RefreshCapacityText();

        //Sort itemsToLoad List (show items by rarity)
        itemsToLoad = GetListTypeSort(itemsToLoad);

        filledTemplate.gameObject.SetActive(true); //enable temporally to compute height

        int thumbnailCount = 0;
        foreach (ConsumableItemData data in itemsToLoad)
        {
            FENLAREXConsumableStorehouseSlotBase slot = Instantiate(filledTemplate);
            slot.transform.SetParent(gridTransform, false);
            slot.Initialize(data, isSoulsStone);
            if (thumbnailCount < itemsToShowThumbnailInOpen)
            {
                slot.ShowIcon();
                thumbnailCount++;
            }
            slots.Add(slot);
        }
        // Both tab buttons are visible only while recoverable items exist.
        buttons[0].gameObject.SetActive(GameFSM.gameData.inventoryConsumable.recoverItems.Count > 0);
        buttons[1].gameObject.SetActive(GameFSM.gameData.inventoryConsumable.recoverItems.Count > 0);

        RefreshItemsThumbnails();
        ResetScrollRect();

        filledTemplate.gameObject.SetActive(false); //disable to avoid position mess      

        //Fill with emptyslots  

        // prepare level index
        int levelIdx = myBuilding.GetLevel() - 1;

        // Example: if GetItemCapacity gives 10, 20 and 30 for level indices 0 to 2 and the
        // building is level 1, positions below 10 keep levelIdx 0 and are unlocked. At i = 10,
        // levelIdx rises to 1, so the slot is locked and its text names level 2. From i = 20 the
        // text names level 3.
        if (_category ==0)
        {
            for (int i = consumablesAmount; i < endIndex; ++i)
            {
                FENLAREXEmptySlot emptySlot = Instantiate(emptyPrefab);
                emptySlot.transform.SetParent(gridTransform, false);

                // advance levelIndex to the next level the player hasn't reached
                while( i >= storeHouse.GetItemCapacity(levelIdx ))
                {
                    // levelIdx only rises as i rises, so each capacity boundary is crossed once.
                    // The loop stops at the last index at the latest, because that capacity is
                    // endIndex and so exceeds every i.
                    levelIdx++;
                }
                // The first argument is true for positions beyond the current level's capacity.
                // The text gives the 1-based level that unlocks the position.
                emptySlot.Initialize(levelIdx > myBuilding.GetLevel() - 1,RebornLocalization.Get("UNLOCKED_AT") + " " + (levelIdx + 1));
                slots.Add(emptySlot);

              
            }
        }
       
    }

    /// <summary>
    /// Destroys every slot's GameObject, taking from the front of the list until it is empty.
    /// </summary>
    public override void CleanGrid()
    {
        while(slots.Count > 0)
        {
            // Exact type match, so subclasses of FENLAREXConsumableStorehouseSlotBase do not have
            // their icon removed here.
            if(slots[0].GetType() == typeof(FENLAREXConsumableStorehouseSlotBase))
            {
                ((FENLAREXConsumableStorehouseSlotBase)slots[0]).icon.Remove();
            }
            Destroy((slots[0].gameObject));
            slots.RemoveAt(0);
        }
    }

    /// <summary>
    /// Drops the recovered slot from the list without destroying it, then updates the count. Once
    /// the recover list is empty it reloads category 0; otherwise it refreshes icons and scrolls to
    /// the top. The save runs in both cases.
    /// </summary>
    protected void FENLAREXConsumableStorehouseSlotBase_OnConsumableRecovered(FENLAREXSlotUI _recovered)
    {
        slots.Remove(_recovered);
        RefreshCapacityText();
        if(GameFSM.gameData.inventoryConsumable.recoverItems.Count <= 0)
        {
            LoadGrid(0);
        }
        else
        {
            RefreshItemsThumbnails();
            ResetScrollRect();
        }

        //prioritize saving here...
        SaveGameManager.Instance.SaveGame();
    }

    /// <summary>
    /// If the stock is now below the current level's capacity, a new unlocked empty slot takes the
    /// place of the first empty slot in both the hierarchy and the list, which keeps free slots
    /// ahead of locked ones. The sold slot then leaves the list.
    /// </summary>
    protected void FENLAREXConsumableStorehouseSlotBase_OnConsumableSold(FENLAREXSlotUI _sold)
    {
        // Regular plus overflow items, the same figure RefreshCapacityText shows.
        int currentCapacity = GameFSM.gameData.inventoryConsumable.GetAllItems().Count + GameFSM.gameData.inventoryConsumable.GetAllOverflowItems().Count;

        if (currentCapacity < storeHouse.GetItemCapacity(myBuilding.GetLevel()-1))
        {
            FENLAREXEmptySlot emptySlot = Instantiate(emptyPrefab);
            emptySlot.transform.SetParent(gridTransform, false);
            foreach(FENLAREXSlotUI slot in slots)
            {
                if(slot.GetType() == typeof(FENLAREXEmptySlot))
                {
                    // Taking the first empty slot's sibling index puts the new slot in its place
                    // and moves the rest down by one.
                    emptySlot.transform.SetSiblingIndex(slot.transform.GetSiblingIndex());

                    emptySlot.Initialize(false, string.Empty);
                    // The break right after Insert is needed, because changing the list inside
                    // foreach would throw InvalidOperationException on the next step.
                    slots.Insert(slots.IndexOf(slot), emptySlot);
                    break;
                }
            }
        }        

        // Remove only takes the sold slot off the list; it is not destroyed here.
        slots.Remove(_sold);

        RefreshItemsThumbnails();
        RefreshCapacityText();

        // Reassigns the current scroll position instead of jumping to the top, as the recovered
        // handler does.
        scrollRect.GetComponent<ScrollRect>().verticalNormalizedPosition = scrollRect.GetComponent<ScrollRect>().verticalNormalizedPosition;

        // This handler only ever turns the buttons on.
        if(GameFSM.gameData.inventoryConsumable.recoverItems.Count != 0)
        {
            buttons[0].gameObject.SetActive(true);
            buttons[1].gameObject.SetActive(true);
        }

        //prioritize saving here...
        SaveGameManager.Instance.SaveGame();
    }

    protected void BoosterManager_OnBoosterActive(BoosterType obj)
    {
        RefreshCapacityText();
    }

    /// <summary>
    /// ClearConsumableRecoverItems runs on every close, after the base close has run.
    /// </summary>
    public override void Close(bool _withAnimation = true)
    {
        base.Close(_withAnimation);

        GameFSM.gameData.ClearConsumableRecoverItems();
    }

    public virtual void Open(Building _building)
    {
        // CleanGrid runs on the previous list before the list is replaced below, so the old slot
        // objects are destroyed and not just dropped.
        CleanGrid();

        EventTracker.Instance.UIInteraction("View", this.name, "Window");
        scrollRect.localPosition = new Vector3(0f, 0f, 0f);

        myBuilding = _building;        
        storeHouse = myBuilding.GetComponent<Storehouse>();

        slots = new List<FENLAREXSlotUI>(); //Re-create slot list   
        lastLevelCapacity = storeHouse.GetItemCapacity(storeHouse.maxItemsAllowed.Length - 1);

        // decorate
        if(storehouseLevel != null) storehouseLevel.text = RebornLocalization.Get("_LEVEL") + " " + myBuilding.GetLevel().ToString();

        // base.Open runs after the building, Storehouse, slot list and capacity are set.
        // OnStorehouseWindowOpen fires only after it returns.
        base.Open();

        if(OnStorehouseWindowOpen != null)
        {
            OnStorehouseWindowOpen();
        }
    }

    /// <summary>
    /// Splits items into boosters and the rest by their prefab definition, sorts each group by
    /// rarity, and returns boosters first. Items whose prefab lookup returns null are dropped. A
    /// null or empty input gives a new empty list.
    /// </summary>
    protected List<ConsumableItemData> GetListTypeSort(List<ConsumableItemData> _list)
    {
        List<ConsumableItemData> listToReturn = new List<ConsumableItemData>();
        List<ConsumableItemData> boostersList = new List<ConsumableItemData>();
        List<ConsumableItemData> consumableList = new List<ConsumableItemData>();

        if (_list != null && _list.Count>0)
        {
            foreach (var itemData in _list)
            {
                ConsumableItemPrefab itemPrefab = FENLAREXConsumableItemManager.Instance.GetItemPrefabObjectData(itemData.objPath);
                if (itemPrefab != null)
                {
                    if (itemPrefab.GetConsumableItemDefinition().type == ConsumableType.BOOSTER)
                    {
                        boostersList.Add(itemData);
                    }
                    else
                    {
                        consumableList.Add(itemData);
                    }
                }
            }
            boostersList = GetListRaritySort(boostersList);
            consumableList = GetListRaritySort(consumableList);
            listToReturn = boostersList.Concat(consumableList).ToList();
        }

        return listToReturn;
    }

    /// <summary>
    /// Sorts in place, so the returned list is the same object, by swapping pairs the way a
    /// selection sort does. Higher rarity comes first. On equal rarity, boosters with longer
    /// duration come first and then those with higher value; other items put lower value first.
    /// Pairs with a missing prefab stay as they are. Example: rarities 1, 3, 2 become 3, 1, 2 and
    /// then 3, 2, 1.
    /// </summary>
    protected List<ConsumableItemData> GetListRaritySort(List<ConsumableItemData> _list)
    {
        List<ConsumableItemData> listToReturn = _list;
        for (int i = 0; i < listToReturn.Count; i++)
        {
            for (int j = i + 1; j < listToReturn.Count; j++)
            {
                // Read again on every inner step, because an earlier swap may have put a different
                // item at index i.
                ConsumableItemData dataA = listToReturn[i];
                ConsumableItemData dataB = listToReturn[j];
                
                ConsumableItemPrefab itemPrefabA = FENLAREXConsumableItemManager.Instance.GetItemPrefabObjectData(dataA.objPath);
                ConsumableItemPrefab itemPrefabB = FENLAREXConsumableItemManager.Instance.GetItemPrefabObjectData(dataB.objPath);

                if (itemPrefabA == null || itemPrefabB == null)
                {
                    continue;
                }

                if (itemPrefabB.GetConsumableItemDefinition().rarity > itemPrefabA.GetConsumableItemDefinition().rarity)
                {
                    ConsumableItemData auxiliary = dataA;

                    listToReturn[i] = listToReturn[j];
                    listToReturn[j] = auxiliary;
                }
                else
                {
                    if (itemPrefabB.GetConsumableItemDefinition().rarity == itemPrefabA.GetConsumableItemDefinition().rarity)
                    {
                        // Only A's type is checked. GetListTypeSort splits boosters from the rest
                        // first, so both items share a type.
                        if(itemPrefabA.GetConsumableItemDefinition().type == ConsumableType.BOOSTER)
                        {
                            ConsumableBoosterPrefab bA = FENLAREXConsumableItemManager.Instance.GetConsumablePrefab<ConsumableBoosterPrefab>(itemPrefabA.infoPrefabPath);
                            ConsumableBoosterPrefab bB = FENLAREXConsumableItemManager.Instance.GetConsumablePrefab<ConsumableBoosterPrefab>(itemPrefabB.infoPrefabPath);

                            if (bB.consumableDef.duration > bA.consumableDef.duration)
                            {
                                ConsumableItemData auxiliary = dataA;

                                listToReturn[i] = listToReturn[j];
                                listToReturn[j] = auxiliary;
                            }
                            else if(bB.consumableDef.duration == bA.consumableDef.duration)
                            {
                                if(bB.consumableDef.value > bA.consumableDef.value)
                                {
                                    ConsumableItemData auxiliary = dataA;

                                    listToReturn[i] = listToReturn[j];
                                    listToReturn[j] = auxiliary;
                                }
                            }
                        }
                        else
                        {
                            if (itemPrefabB.GetConsumableItemDefinition().value < itemPrefabA.GetConsumableItemDefinition().value)
                            {
                                ConsumableItemData auxiliary = dataA;

                                listToReturn[i] = listToReturn[j];
                                listToReturn[j] = auxiliary;
                            }
                        }
                    }
                }               
                
            }
        }


        return listToReturn;
    }

    /// <summary>
    /// Only filled slots carry FENLAREXConsumableStorehouseSlotBase; empty slots fail the lookup
    /// and are skipped.
    /// </summary>
    protected void RefreshItemsThumbnails()
    {
        for (int i=0; i<slots.Count; i++)
        {
            if (slots[i].gameObject.GetComponent<FENLAREXConsumableStorehouseSlotBase>() != null)
            {
                slots[i].GetComponent<FENLAREXConsumableStorehouseSlotBase>().icon.GetComponent<ScrollAutoHideElement>().ForceRefresh();
            }
        }
    }

    protected void ResetScrollRect()
    {
        // ScrollRect uses 1 for the top and 0 for the bottom, so this shows the first slots.
        scrollRect.GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f; //0..1  belowvertically
    }

    /// <summary>
    /// Shows the label, then regular plus overflow items over the current level's capacity. For
    /// example, 25 items at capacity 20 gives "25/20" in red, while 20 items gives white.
    /// </summary>
    protected void RefreshCapacityText()
    {
        int currentCapacity = GameFSM.gameData.inventoryConsumable.GetAllItems().Count + GameFSM.gameData.inventoryConsumable.GetAllOverflowItems().Count;
        capacity.text = RebornLocalization.Get(capacity.GetComponent<CustomLocalization>().key)+" "+currentCapacity+"/"+storeHouse.GetItemCapacity(myBuilding.GetLevel()-1);
        if (currentCapacity > storeHouse.GetItemCapacity(myBuilding.GetLevel() - 1))
        {
            capacity.color = Color.red;
        }
        else
        {
            capacity.color = Color.white;
        }
    }

    /// <summary>
    /// The conflict window's GameObject is activated before its Open runs.
    /// </summary>
    protected void OpenConflictWindow(ConsumableBoosterPrefab booster)
    {
        boosterConflictWindow.gameObject.SetActive(true);
        boosterConflictWindow.Open(booster);
    }

}
