/*
 * Skill asset identified by its asset name. Its description is localized with one value, baseValue
 * plus valuePerLevel times the level; base 5, 2 per level, level 3 gives 11.
 */
using UnityEngine;

public class SkillScriptableObject : ScriptableObject
{
    public Sprite spriteIcon;
    public string nameKey;
    public string descriptionKey;
    public int baseValue;
    public int valuePerLevel;

    public string ID()
    {
        return name;
    }

    public string GetLocalizedDescriptionWithValues(int _level)
    {
        return RebornLocalization.Get(descriptionKey, (baseValue + valuePerLevel * _level).ToString());
    }
}
