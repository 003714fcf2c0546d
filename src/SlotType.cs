/// <summary>
/// Slot kinds, of which Head is the only one defined.
/// </summary>
public enum SlotType
{
    Head
}
