/// <summary>
/// Window whose parent window can be set from outside.
/// </summary>
public class FENLAREXContainedWindow : FENLAREXWindow
{
    public void SetparentWindow(FENLAREXWindow _parentWindow)
    {
        parentWindow = _parentWindow;
    }
}
