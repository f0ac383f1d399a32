/// <summary>
/// Ids of the VIP features that ApplicationVO.IsFeatureOn can switch off.
/// </summary>
public static class FeaturesController
{
	public const int fVipImproveAB = 107;
}
