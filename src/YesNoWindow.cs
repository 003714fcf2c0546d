using System;

public class YesNoWindow : FENLAREXWindow
{
    public void Open(Action<bool> _callback, string _titleKey, string _bodyKey)
    {
        throw new NotImplementedException();
    }
}
