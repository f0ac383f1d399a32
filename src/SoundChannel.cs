/// <summary>
/// Two audio channels, with SFX at zero and BGM at one.
/// </summary>
public enum SoundChannel
{
	SFX,
	BGM
}
