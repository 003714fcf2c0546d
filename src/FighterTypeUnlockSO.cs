/*
 * Asset that links fighter types and sprites to numbered unlock groups. RequiredHqLevel reads
 * requiredHqLevels directly by group number, so the array must have an entry for every group used,
 * or the lookup throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Reborn.Characters
{
    public class FighterTypeUnlockSO : ScriptableObject
    {
        [Serializable]
        public class UnlockGroupSerializableContent
        {
            public Sprite sprite;
            public FighterTypes fighterType;
            public int unlockGroup;
        }

        public int[] requiredHqLevels;
        public List<UnlockGroupSerializableContent> unlockGroups = new List<UnlockGroupSerializableContent>();

        public int RequiredHqLevel(int _unlockGroup)
        {
            return requiredHqLevels[_unlockGroup];
        }
    }
}
