/*
 * Singleton that loads fighter classes and skills from Resources and builds random statue
 * fighters. A class is loaded by its FighterTypes name under FighterClasses/ and lists character
 * visuals together with their available skills. GetRandomStatueFighter filters the unlockable
 * types by an allowed list and by HQ level, then picks a type and a visual at random.
 */
using System;
using System.Collections.Generic;
using Reborn.Characters;
using UnityEngine;

public class FighterManager : MonoBehaviour
{
    public class GladiatorClass : ScriptableObject
    {
        public Sprite classSprite;
        public List<CharacterInfo> characters = new List<CharacterInfo>();

        /// <summary>
        /// Returns the first character with a matching visual prefab, or null when none matches.
        /// </summary>
        public CharacterInfo GetCharacterInfo(string _visualPrefab)
        {
            return characters.Find(x => x.visualPrefab == _visualPrefab);
        }
    }

    [Serializable]
    public class CharacterInfo
    {
        public string visualPrefab;
        public List<StaticLootItem> availableActiveSkills = new List<StaticLootItem>();
        public List<StaticLootItem> availablePassiveSkills = new List<StaticLootItem>();
    }

    private const string ACTIVE_SKILLS_PATH = "Skills/Active/";
    private const string PASSIVE_SKILLS_PATH = "Skills/Passive/";
    private const string FIGHTER_CLASSES_PATH = "FighterClasses/";
    private const string FIGHTER_TYPE_UNLOCK_PATH = "FighterTypeUnlock";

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
        return GetFighterClass(_type).classSprite;
    }

    public string GetReadableRankAndMetaLevel(int _metaLevel)
    {
        return RebornLocalization.Get("FIGHTER_RANK_AND_META_LEVEL", _metaLevel.ToString());
    }

    public FighterData GetRandomStatueFighter(StatueSO _statue, int _hqLevel, List<FighterTypes> _allowedTypes)
    {
        FighterTypeUnlockSO unlockTable = Resources.Load<FighterTypeUnlockSO>(FIGHTER_TYPE_UNLOCK_PATH);
        // Keeps groups whose type is allowed and whose required HQ level is at most _hqLevel; a
        // type that appears in several groups is picked more often.
        List<FighterTypes> unlockedTypes = unlockTable.unlockGroups
            .FindAll(x => _allowedTypes.Contains(x.fighterType) && unlockTable.RequiredHqLevel(x.unlockGroup) <= _hqLevel)
            .ConvertAll(x => x.fighterType);

        FighterData fighter = new FighterData();
        // The integer Random.Range excludes its upper bound, so every index is valid, but an empty
        // list makes this line throw.
        fighter.type = unlockedTypes[UnityEngine.Random.Range(0, unlockedTypes.Count)];
        // The underlying enum value of the statue's rarity becomes the meta level.
        fighter.metaLevel = (int)_statue.rarity;
        List<CharacterInfo> characters = GetFighterClass(fighter.type).characters;
        fighter.visualPrefab = characters[UnityEngine.Random.Range(0, characters.Count)].visualPrefab;
        return fighter;
    }

    public SkillScriptableObject LoadSkill(string _skillId, bool _passive = false)
    {
        if (string.IsNullOrEmpty(_skillId))
        {
            return null;
        }
        // A null or empty id returns null; otherwise the skill loads from Skills/Passive/ or
        // Skills/Active/ followed by the id.
        return Resources.Load<SkillScriptableObject>((_passive ? PASSIVE_SKILLS_PATH : ACTIVE_SKILLS_PATH) + _skillId);
    }

    public GladiatorClass GetFighterClass(FighterTypes _type)
    {
        return Resources.Load<GladiatorClass>(FIGHTER_CLASSES_PATH + _type);
    }
}
