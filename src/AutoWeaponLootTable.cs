/// <summary>
/// Loot table over GenericLootInfo entries with no members of its own.
/// </summary>
public class AutoWeaponLootTable : GenericLootTable<GenericLootInfo>
{
}
