using System;
using UnityEngine;

public class SkillScriptableObject : ScriptableObject
{
    public Sprite spriteIcon;
    public string nameKey;

    public string ID()
    {
        return name;
    }

    public string GetLocalizedDescriptionWithValues(int _level)
    {
        throw new NotImplementedException();
    }
}
