/*
 * A window whose buttons pick contained windows by shared index, so button i opens windows[i].
 * Awake replaces each prefab in windows with a hidden instance parented to this window. Open
 * selects the first tab, and ButtonClickedHandler closes the previous tab, restores its button and
 * marks the new one.
 */
using UnityEngine;
using UnityEngine.UI;
public class FENLAREXTabWindow : FENLAREXWindow
{
    public FENLAREXContainedWindow[] windows;
    public RebornButton[] buttons;

    public Color colorForSelectedButtons;

    FENLAREXContainedWindow activeWindow;
    RebornButton activeButton;

    protected override void Awake()
    {
        base.Awake();
        for (int i = 0; i < windows.Length; i++)
        {
            // The array entry is overwritten, so from here on windows holds instances rather than
            // the assigned prefabs.
            windows[i] = Instantiate(windows[i]);
            windows[i].SetparentWindow(this);
            windows[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].OnClickEvent += ButtonClickedHandler;
            buttons[i].GetComponent<Image>().color = Color.white;
        }
    }

    public override void Open()
    {
        base.Open();
        ButtonClickedHandler(GetButton(0).gameObject);
    }

    public override void Close(bool _withAnimation = true)
    {
        base.Close(_withAnimation);
        // activeWindow is set by ButtonClickedHandler, which Open calls, so Close expects Open to
        // have run before it.
        activeWindow.Close(_withAnimation);
    }

    public void ButtonClickedHandler(GameObject _gameObject)
    {
        int idx = GetButtonIndex(_gameObject);
        FENLAREXContainedWindow _window = GetWindow(idx);

        if(activeWindow != null)
        {
            activeWindow.Close(false);
        }

        if(activeButton != null)
        {
            activeButton.GetComponent<Image>().color = Color.white;
            activeButton.interactable = true;
        }

        activeWindow = _window;
        activeButton = GetButton(idx);

        activeWindow.Open();
        activeButton.GetComponent<Image>().color = colorForSelectedButtons;
        // The chosen button becomes non-interactable, so clicking the active tab again does
        // nothing until another tab is picked.
        activeButton.interactable = false;
    }

    public int GetButtonIndex(GameObject _gameObject)
    {
        // If no button matches, the loop runs to the end and returns buttons.Length, which
        // GetButton and GetWindow then reject with IndexOutOfRangeException.
        int toReturn = 0;
        RebornButton btn = _gameObject.GetComponent<RebornButton>();

        foreach(RebornButton b in buttons)
        {
            if(b == btn)
            {
                break;
            }

            toReturn++;
        }

        return toReturn;
    }

    public RebornButton GetButton(int _index)
    {
        return buttons[_index];
    }

    public FENLAREXContainedWindow GetWindow(int _index)
    {
        return windows[_index];
    }
}
