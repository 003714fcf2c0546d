/// <summary>
/// Holds the enum of the four orb colors.
/// </summary>
public class OrbManager
{
    public enum OrbColor
    {
        PINK,
        BLUE,
        GREEN,
        ORANGE
    }
}
