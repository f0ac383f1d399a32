/// <summary>
/// Shared display strings.
/// </summary>
public static class StringCommon
{
	public static string GetRarityName(int star)
	{
		return DataStr.getString("card.rare." + star);
	}
}
