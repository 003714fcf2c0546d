/// <summary>
/// Loot table over GenericLootInfo entries that adds nothing to its generic base.
/// </summary>
public class AutoConsumableLootTable : GenericLootTable<GenericLootInfo>
{
}
