/// <summary>
/// Categories of sound effects, passed to SoundHelper.PlaySFX.
/// </summary>
public static class SoundCategory
{
	public const int DEFAULT = 0;
	public const int UI = 1;
}
