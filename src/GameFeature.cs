/// <summary>
/// Ids of features that ApplicationVO.IsFeatureOn can switch off.
/// </summary>
public static class GameFeature
{
	public const int VIP_GUILD_BOSS_EXP = 106;
}
