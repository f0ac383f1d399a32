using System.Collections.Generic;

/// <summary>
/// Reply of PayService.verifyReceipt: result["success"] is "true", "alreadyactivated" or "false";
/// gems is the player's new total.
/// </summary>
public class PayResultVO : BaseVO
{
	public Dictionary<string, string> result;
	public int gems;
	public DeckItemVO[] card;
	public QuestRewardNewVO[] couponReward;
}
