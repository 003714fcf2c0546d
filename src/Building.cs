/*
 * Entity that holds a building's icon, its localization keys and its level, which starts at 1.
 */
using UnityEngine;

public class Building : AbstractEntity
{
    public Sprite iconBuilding;

    public string nameKey;
    public string descriptionKey;
    public int level = 1;

    public int GetLevel()
    {
        return level;
    }

    public Sprite GetIconBuilding()
    {
        return iconBuilding;
    }
}
