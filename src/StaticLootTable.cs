/// <summary>
/// A loot table fixed to GenericLootInfo entries; it adds nothing to GenericLootTable.
/// </summary>
public class StaticLootTable : GenericLootTable<GenericLootInfo>
{
}
