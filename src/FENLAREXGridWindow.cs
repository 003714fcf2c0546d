/*
 * Window base with a grid and category buttons; subclasses fill and clear the grid for a given
 * category index.
 */
using UnityEngine;

public abstract class FENLAREXGridWindow : FENLAREXWindow
{
    public Transform gridTransform;
    public RebornButton[] buttons;

    protected override void Awake()
    {
        base.Awake();
        foreach (RebornButton button in buttons)
        {
            button.OnClickEvent += CategoryButtonClicked;
        }
    }

    public override void Open()
    {
        CleanGrid();
        LoadGrid(0);
        base.Open();
    }

    void CategoryButtonClicked(GameObject _source)
    {
        CleanGrid();
        // The category is the clicked button's position in buttons, so the first button loads
        // category 0, just as Open does.
        LoadGrid(System.Array.IndexOf(buttons, _source.GetComponent<RebornButton>()));
    }

    public abstract void LoadGrid(int _category);
    public abstract void CleanGrid();
}
