using System;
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

        public int RequiredHqLevel(int _unlockGroup)
        {
            throw new NotImplementedException();
        }
    }
}
