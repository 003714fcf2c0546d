/*
 * Asset wrapping one skin config, created empty by default.
 */
using UnityEngine;

public class SkinConfigScriptableObject : ScriptableObject
{
    public SkinManager.SkinConfig skinConfig = new SkinManager.SkinConfig();
}
