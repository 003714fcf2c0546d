/*
 * Builds helmet skin configs with four random colors and writes a config's four colors into a
 * helmet material under the shader properties _Color1 to _Color4. Generating and applying are
 * separate steps, so a config can be stored and applied later.
 */
using UnityEngine;

public class FighterVisualAspectConfigurator : MonoBehaviour
{
    public SkinManager.SkinConfig GenerateRandomSkinConfig()
    {
        SkinManager.SkinConfig skinConfig = new SkinManager.SkinConfig();
        skinConfig.helmetColor1 = RandomColor();
        skinConfig.helmetColor2 = RandomColor();
        skinConfig.helmetColor3 = RandomColor();
        skinConfig.helmetColor4 = RandomColor();
        return skinConfig;
    }

    public void ApplySkinConfig(SkinManager.SkinConfig _skinConfig, GameObject _helmet)
    {
        // Renderer.material gives this renderer its own material instance, so other helmets that
        // share the material keep their colors.
        Material helmetMaterial = _helmet.GetComponent<Renderer>().material;
        helmetMaterial.SetColor("_Color1", _skinConfig.helmetColor1);
        helmetMaterial.SetColor("_Color2", _skinConfig.helmetColor2);
        helmetMaterial.SetColor("_Color3", _skinConfig.helmetColor3);
        helmetMaterial.SetColor("_Color4", _skinConfig.helmetColor4);
    }

    private Color RandomColor()
    {
        // Each channel comes from Random.value, between 0 and 1. The three-argument constructor
        // sets alpha to 1.
        return new Color(Random.value, Random.value, Random.value);
    }
}
