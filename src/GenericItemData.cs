/*
 * Empty serializable data class with no members.
 */
using System;

[Serializable]
public class GenericItemData
{
}
