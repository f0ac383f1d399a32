/// <summary>
/// One summon offer. keepTimes is "autoFlag,count"; addRate is the target card's boost (scaled by
/// 10000 from the server); the sign of stars picks the star text. A tier offer (isTireSommon)
/// carries its tier texts, countdown in seconds and rewards.
/// </summary>
public class GachaItemVO
{
	public string gachaId;
	public string name;
	public string desc;
	public string pic;
	public string keepTimes;
	public GachaCostVO[] cost;
	public int stars;
	public bool targetable;
	public float addRate;
	public DeckItemVO targetCardVO;

	public bool isTireSommon;
	public string tierId;
	public string tierStr;
	public string tierCardName;
	public string tierDropRateStrUp;
	public int tierCountDown;
	public QuestRewardNewVO[] tierRewards;
}
