/// <summary>
/// The build's version and kind. devServerUrl is the "Dev" server's base URL, set by the start.
/// </summary>
public static class Versions
{
	public static string game_version = "1.0.0";
	public static bool isDevelop = true;
	public static string devServerUrl = string.Empty;
}
