using System;

public class FENLAREXConsumableStorehouseSlotBase : FENLAREXSlotUI
{
    public static event Action<ConsumableBoosterPrefab> OnBoosterConflictSelected;
    public static event Action<FENLAREXSlotUI> OnConsumableSold;
    public static event Action<FENLAREXSlotUI> OnConsumableRecovered;

    public SlotIcon icon;

    public void Initialize(ConsumableItemData _item, bool _recover)
    {
        throw new NotImplementedException();
    }

    public void ShowIcon()
    {
        throw new NotImplementedException();
    }
}
