using UnityEngine;

/// <summary>
/// The player's card count against the deck capacity, and the VIP mark while VIP time is running.
/// </summary>
public class DeckStatus : MonoBehaviour
{
	public UILabel cardNum;
	public GameObject vipIcon;

	public void UpdateCardNum()
	{
		PlayerInfo info = PlayerInfoProxy.GetPlayerInfo();
		if (info == null)
		{
			return;
		}
		cardNum.text = info.curCard + "/" + info.maxCard;
	}

	public void UpdataVIPIcon()
	{
		PlayerInfo info = PlayerInfoProxy.GetPlayerInfo();
		vipIcon.SetActive(ApplicationVO.IsFeatureOn(105) && info != null && info.VIPLeftSecs > 0);
	}
}
