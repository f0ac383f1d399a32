/// <summary>
/// Reply of GachaService.doGacha and doVipGachaRetry: the cards drawn, the VIP retries left, extra
/// rewards, and the tier that replaces a finished offer curGachaId.
/// </summary>
public class GachaResultVO : BaseVO
{
	public DropVO drop;
	public bool gachaCanRetry;
	public int gachaRetryCount;
	public int gachaRetryMaxCount;
	public QuestRewardNewVO[] rewardItems;
	public string curGachaId;
	public GachaItemVO nextTier;
}
