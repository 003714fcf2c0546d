/*
 * Serializable booster settings: the type, the duration in game-clock seconds and a value.
 */
using System;

[Serializable]
public class ConsumableBoosterDefinition
{
    public BoosterType type;
    public float duration;
    public float value;
}
