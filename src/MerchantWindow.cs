/// <summary>
/// Window holding a reference to its offer column.
/// </summary>
public class MerchantWindow : FENLAREXWindow
{
    public OfferColumn offerColumn;
}
