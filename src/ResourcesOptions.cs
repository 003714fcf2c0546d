/*
 * Empty serializable options class, typed by resource type.
 */
using System;

[Serializable]
public class ResourcesOptions<T>
{
}
