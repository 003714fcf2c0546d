using System;
using UnityEngine;

public class FighterVisualAspectConfigurator : MonoBehaviour
{
    public SkinManager.SkinConfig GenerateRandomSkinConfig()
    {
        throw new NotImplementedException();
    }

    public void ApplySkinConfig(SkinManager.SkinConfig _skinConfig, object _helmet)
    {
        throw new NotImplementedException();
    }
}
