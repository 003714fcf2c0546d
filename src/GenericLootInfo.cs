using System;

[Serializable]
public class GenericLootInfo
{
}
