using UnityEngine;

public abstract class FENLAREXGridWindow : FENLAREXWindow
{
    public Transform gridTransform;
    public RebornButton[] buttons;

    public abstract void LoadGrid(int _category);
    public abstract void CleanGrid();
}
