/*
 * Serializable pairing of a resource type with its icon sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class ResourcesIcons<T>
{
    public T type;
    public Sprite icon;
}
