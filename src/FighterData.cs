/*
 * Serializable fighter record that keeps active and passive skill levels keyed by skill id; the
 * _passive flag picks which dictionary each skill method uses.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class FighterData
{
    public string name;
    public FighterTypes type;
    public int training;
    public DateTime trainingLossDate;
    public int metaLevel;
    public string visualPrefab;
    public Dictionary<string, int> activeSkills = new Dictionary<string, int>();
    public Dictionary<string, int> passiveSkills = new Dictionary<string, int>();

    private Dictionary<string, int> Skills(bool _passive)
    {
        return _passive ? passiveSkills : activeSkills;
    }

    public int GetMetaLevel()
    {
        return metaLevel;
    }

    public int GetSkillLevel(string _skillId, bool _passive, bool _flag)
    {
        // Throws KeyNotFoundException for a skill the fighter does not have, so check SkillExist
        // first.
        return Skills(_passive)[_skillId];
    }

    public void LevelUpSkill(string _skillId, bool _passive, int _level)
    {
        // Sets the level, adding the skill when it is missing.
        Skills(_passive)[_skillId] = _level;
    }

    public void RemoveSkill(string _skillId, bool _passive)
    {
        // An id that is not present is ignored.
        Skills(_passive).Remove(_skillId);
    }

    public bool SkillExist(string _skillId, bool _passive)
    {
        return Skills(_passive).ContainsKey(_skillId);
    }

    public void AddNewSkill(string _skillId, bool _passive, int _level)
    {
        // Throws ArgumentException when the id is already present, whereas LevelUpSkill
        // overwrites.
        Skills(_passive).Add(_skillId, _level);
    }
}
