/// <summary>
/// Reward generator type with no members beyond ChestRewardGenerator.
/// </summary>
public class MerchantRewardGenerator : ChestRewardGenerator
{
}
