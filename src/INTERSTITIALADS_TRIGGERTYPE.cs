/// <summary>
/// Each trigger is a single bit, so values can be combined with OR and tested against masks.
/// </summary>
public enum INTERSTITIALADS_TRIGGERTYPE
{
	First_Load = 1, //0001
	First_Battle = 2, //0010
	Star5_Summon = 4, //0100
	Completing_City = 8, //1000

	Regularly = 16, //10000 //FTE afterward.
	Reach_Level = 32, //100000
	Pass_FTE = 64, //1000000 //FTE Done.

	/// <summary>
	/// 15 is 1+2+4+8 and 112 is 16+32+64.
	/// </summary>
	Interstitial_mask = 15, //00001111
	Trigger_mask = 112 //01110000
}
