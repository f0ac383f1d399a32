/// <summary>
/// Item ids the client names; SUMMON_GEM is the summon ticket ("item:4").
/// </summary>
public enum ItemID
{
	SUMMON_GEM = 4
}
