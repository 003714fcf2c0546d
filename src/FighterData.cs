using System;
using System.Collections.Generic;

[Serializable]
public class FighterData
{
    public string name;
    public FighterTypes type;
    public int training;
    public object visualPrefab;
    public Dictionary<string, int> activeSkills = new Dictionary<string, int>();
    public Dictionary<string, int> passiveSkills = new Dictionary<string, int>();

    public int GetMetaLevel()
    {
        throw new NotImplementedException();
    }

    public int GetSkillLevel(string _skillId, bool _passive, bool _flag)
    {
        throw new NotImplementedException();
    }

    public void LevelUpSkill(string _skillId, bool _passive, int _level)
    {
        throw new NotImplementedException();
    }

    public void RemoveSkill(string _skillId, bool _passive)
    {
        throw new NotImplementedException();
    }

    public bool SkillExist(string _skillId, bool _passive)
    {
        throw new NotImplementedException();
    }

    public void AddNewSkill(string _skillId, bool _passive, int _level)
    {
        throw new NotImplementedException();
    }
}
