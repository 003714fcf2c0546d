/// <summary>
/// Holds only a tooltip position enum whose sole value is TOP.
/// </summary>
public class ToolTipManager
{
    public enum TOOLTIP_POSITION
    {
        TOP
    }
}
