using System;

public class FENLAREXEmptySlot : FENLAREXSlotUI
{
    public void Initialize(bool _locked, string _text)
    {
        throw new NotImplementedException();
    }
}
