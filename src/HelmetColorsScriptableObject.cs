/*
 * Asset storing four helmet colors.
 */
using UnityEngine;

public class HelmetColorsScriptableObject : ScriptableObject
{
    public Color color1;
    public Color color2;
    public Color color3;
    public Color color4;
}
