/// <summary>
/// Window type with no members beyond FENLAREXWindow.
/// </summary>
public class GladiatorPresentationWindow : FENLAREXWindow
{
}
