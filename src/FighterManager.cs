using System;
using System.Collections.Generic;
using UnityEngine;

public class FighterManager : MonoBehaviour
{
    [Serializable]
    public class GladiatorClass
    {
        public CharacterInfo GetCharacterInfo(object _visualPrefab)
        {
            throw new NotImplementedException();
        }
    }

    [Serializable]
    public class CharacterInfo
    {
        public List<StaticLootItem> availableActiveSkills = new List<StaticLootItem>();
        public List<StaticLootItem> availablePassiveSkills = new List<StaticLootItem>();
    }

    private const string ACTIVE_SKILLS_PATH = "Skills/Active/";
    private const string PASSIVE_SKILLS_PATH = "Skills/Passive/";

    public static FighterManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public Sprite GetClassSprite(FighterTypes _type)
    {
        throw new NotImplementedException();
    }

    public string GetReadableRankAndMetaLevel(int _metaLevel)
    {
        throw new NotImplementedException();
    }

    public FighterData GetRandomStatueFighter(StatueSO _statue, int _hqLevel, List<FighterTypes> _allowedTypes)
    {
        throw new NotImplementedException();
    }

    public SkillScriptableObject LoadSkill(string _skillId, bool _passive = false)
    {
        if (string.IsNullOrEmpty(_skillId))
        {
            return null;
        }
        return Resources.Load<SkillScriptableObject>((_passive ? PASSIVE_SKILLS_PATH : ACTIVE_SKILLS_PATH) + _skillId);
    }

    public GladiatorClass GetFighterClass(FighterTypes _type)
    {
        throw new NotImplementedException();
    }
}
