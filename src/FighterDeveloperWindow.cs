using System;
using UnityEngine;

public class FighterDeveloperWindow : MonoBehaviour
{
    public SkillSelectionDevelopmentWindow skillsWindow;

    public FighterData MyFighterData { get; private set; }
    public DeveloperMenu MyDeveloperMenu { get; private set; }

    public static void Reset()
    {
        throw new NotImplementedException();
    }

    public void Open(FighterData _fighter, DeveloperMenu _developerMenu)
    {
        throw new NotImplementedException();
    }

    public void Close()
    {
        throw new NotImplementedException();
    }
}
