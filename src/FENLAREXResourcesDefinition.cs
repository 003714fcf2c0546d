/*
 * Declares every resource kind the game counts, as one enum. It binds the generic resource
 * collection, icon, option and step-equation bases to that enum as concrete [Serializable]
 * classes. A ScriptableObject holds the icon entries and finds one by type.
 */
using System;
using UnityEngine;

public enum ResourceTypes
{
    /// <summary>
    /// Members are numbered by declaration order starting at zero, so inserting or reordering
    /// members changes which member any stored number maps to.
    /// </summary>
    GOLD,
    PINK_ORB,
    BLUE_ORB,
    ORANGE_ORB,
    GREEN_ORB,
    FAME,
    LEVEL, // Not a resource type, but used to configure level as cost of other resources.
    HONOR,
    SP,
    WEAPON,
    CLAN_PINK_ORB,
    CLAN_BLUE_ORB,
    CLAN_GREEN_ORB,
    CLAN_ORANGE_ORB,
    HARD_COIN,
    TOKEN_CHALLENGE_WOOD,
    TOKEN_CHALLENGE_SILVER,
    TOKEN_CHALLENGE_GOLD,
    TOKEN_MULTIPLAYER_WOOD,
    TOKEN_MULTIPLAYER_SILVER,
    TOKEN_MULTIPLAYER_GOLD,
    HALLOWEEN_SPECIAL_TICKET,
    HALLOWEEN_REGULAR_KEY,
    HALLOWEEN_SPECIAL_KEY,
    CHRISTMAS_SPECIAL_TICKET,
    CHRISTMAS_REGULAR_KEY,
    CHRISTMAS_SPECIAL_KEY
}

[Serializable]
public class FENLAREXResourcesCollection : ResourcesCollection<ResourceTypes>
{
    public FENLAREXResourcesCollection()
    {

    }

    public FENLAREXResourcesCollection(ResourceTypes _type, int _cost) : base(_type, _cost)
    {
    }
}

[Serializable]
public class FENLAREXResourcesIcons : ResourcesIcons<ResourceTypes>
{
    
}

public class FENLAREXResourcesDefinition : ScriptableObject
{
    public FENLAREXResourcesIcons[] resourcesArray;

    /// <summary>
    /// Linear scan that returns the first entry whose type matches, so with duplicates the earliest
    /// entry wins. Returns null when no entry matches, and throws if resourcesArray is unassigned.
    /// </summary>
    public FENLAREXResourcesIcons GetResource(ResourceTypes _type)
    {
        foreach (var resource in resourcesArray)
        {
            if (resource.type == _type)
                return resource;
        }

        return null;
    }

    
}

[Serializable]
public class FENLAREXResourceOptions : ResourcesOptions<ResourceTypes>
{
}

[Serializable]
public class FENLAREXResourcesStepEquation : ResourcesHCStepEquation
{
}
