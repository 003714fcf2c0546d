/// <summary>
/// Loot table component whose entries are GenericLootInfo.
/// </summary>
public class FixedLootTable : GenericLootTable<GenericLootInfo>
{
}
