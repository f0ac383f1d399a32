/// <summary>
/// The player's properties; AssetType names the items that restore them.
/// </summary>
public static class UserProperty
{
	public static class AssetType
	{
		public const int STAT_AP = 2;
		public const int STAT_BP = 1;
	}
}
