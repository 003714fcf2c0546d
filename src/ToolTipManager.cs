public class ToolTipManager
{
    public enum TOOLTIP_POSITION
    {
        TOP,
        BOTTOM,
        LEFT,
        RIGHT
    }
}
