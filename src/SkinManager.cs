/*
 * Holds a serializable group of four helmet colors, nested in a MonoBehaviour that has no behavior
 * of its own.
 */
using System;
using UnityEngine;

public class SkinManager : MonoBehaviour
{
    [Serializable]
    public class SkinConfig
    {
        public Color helmetColor1;
        public Color helmetColor2;
        public Color helmetColor3;
        public Color helmetColor4;

        /// <summary>
        /// Copies by value, since Color is a struct. A null _other throws before any field changes.
        /// </summary>
        public void Clone(SkinConfig _other)
        {
            helmetColor1 = _other.helmetColor1;
            helmetColor2 = _other.helmetColor2;
            helmetColor3 = _other.helmetColor3;
            helmetColor4 = _other.helmetColor4;
        }
    }
}
