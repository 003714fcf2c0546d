/*
 * Storehouse slot for one consumable inventory entry, with use, sell and recover actions that edit
 * the saved consumable lists and report through static events. Using a booster whose type is
 * already active is refused and reported.
 */
using System;
using UnityEngine;

public class FENLAREXConsumableStorehouseSlotBase : FENLAREXSlotUI
{
    public static event Action<ConsumableBoosterPrefab> OnBoosterConflictSelected;
    public static event Action<FENLAREXSlotUI> OnConsumableSold;
    public static event Action<FENLAREXSlotUI> OnConsumableRecovered;

    public SlotIcon icon;
    public RebornButton useButton;
    public RebornButton sellButton;
    public RebornButton recoverButton;

    /// <summary>
    /// The exact entry from the save lists; removal finds this same instance by reference.
    /// </summary>
    ConsumableItemData item;
    ConsumableItemPrefab itemPrefab;

    public void Initialize(ConsumableItemData _item, bool _recover)
    {
        item = _item;
        itemPrefab = FENLAREXConsumableItemManager.Instance.GetItemPrefabObjectData(_item.objPath);
        // Use appears only outside recover mode and only for BOOSTER items, sell appears only
        // outside recover mode, and recover appears only in it.
        useButton.gameObject.SetActive(!_recover && itemPrefab.GetConsumableItemDefinition().type == ConsumableType.BOOSTER);
        sellButton.gameObject.SetActive(!_recover);
        recoverButton.gameObject.SetActive(_recover);
        // The handlers are added on every call, so a single Initialize per slot gives one run per
        // click.
        useButton.OnClickEvent += UseHandler;
        sellButton.OnClickEvent += SellHandler;
        recoverButton.OnClickEvent += RecoverHandler;
    }

    public void ShowIcon()
    {
        icon.Show(itemPrefab);
    }

    void UseHandler(GameObject _source)
    {
        ConsumableBoosterPrefab booster = FENLAREXConsumableItemManager.Instance.GetConsumablePrefab<ConsumableBoosterPrefab>(itemPrefab.infoPrefabPath);
        // An active booster of the same type blocks use: the item stays in the inventory and
        // listeners receive the conflicting booster.
        if (BoosterManager.Instance.IsActive(booster.consumableDef.type))
        {
            if (OnBoosterConflictSelected != null)
            {
                OnBoosterConflictSelected(booster);
            }
            return;
        }
        // The entry leaves the inventory before the booster starts, and the slot is hidden rather
        // than destroyed.
        RemoveFromInventory();
        gameObject.SetActive(false);
        BoosterManager.Instance.Activate(booster.consumableDef);
    }

    void SellHandler(GameObject _source)
    {
        RemoveFromInventory();
        if (OnConsumableSold != null)
        {
            OnConsumableSold(this);
        }
        Destroy(gameObject);
    }

    void RecoverHandler(GameObject _source)
    {
        GameFSM.gameData.inventoryConsumable.recoverItems.Remove(item);
        GameFSM.gameData.inventoryConsumable.items.Add(item);
        if (OnConsumableRecovered != null)
        {
            OnConsumableRecovered(this);
        }
        Destroy(gameObject);
    }

    void RemoveFromInventory()
    {
        // Tries the main list first and falls back to the overflow list only when the entry was
        // not found there.
        if (!GameFSM.gameData.inventoryConsumable.items.Remove(item))
        {
            GameFSM.gameData.inventoryConsumable.overflowItems.Remove(item);
        }
    }
}
