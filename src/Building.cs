using System;
using UnityEngine;

public class Building : AbstractEntity
{
    public Sprite iconBuilding;

    public string nameKey;
    public string descriptionKey;

    public int GetLevel()
    {
        throw new NotImplementedException();
    }

    public Sprite GetIconBuilding()
    {
        return iconBuilding;
    }
}
