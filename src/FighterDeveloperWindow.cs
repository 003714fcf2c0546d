/*
 * Developer window that edits one fighter's skills through its skill slots; a static reference
 * tracks the open window so Reset can rebuild it.
 */
using UnityEngine;

public class FighterDeveloperWindow : MonoBehaviour
{
    private static FighterDeveloperWindow openedWindow;

    public SkillSelectionDevelopmentWindow skillsWindow;
    public SkillDevelopmentInfo[] skillSlots;

    public FighterData MyFighterData { get; private set; }
    public DeveloperMenu MyDeveloperMenu { get; private set; }

    public static void Reset()
    {
        if (openedWindow != null)
        {
            // The window is cached first because Close clears openedWindow; it is then reopened
            // with the same fighter and menu, so every slot initializes again.
            FighterDeveloperWindow window = openedWindow;
            window.Close();
            window.Open(window.MyFighterData, window.MyDeveloperMenu);
        }
    }

    public void Open(FighterData _fighter, DeveloperMenu _developerMenu)
    {
        MyFighterData = _fighter;
        MyDeveloperMenu = _developerMenu;
        openedWindow = this;
        gameObject.SetActive(true);
        foreach (SkillDevelopmentInfo slot in skillSlots)
        {
            slot.Initialize(_fighter, this);
        }
    }

    public void Close()
    {
        foreach (SkillDevelopmentInfo slot in skillSlots)
        {
            slot.Close();
        }
        // The fighter and menu references survive Close, which is what lets Reset reopen the
        // window with them.
        openedWindow = null;
        gameObject.SetActive(false);
    }
}
