using System;

[Serializable]
public class ConsumableBoosterDefinition
{
    public float duration;
    public float value;
}
