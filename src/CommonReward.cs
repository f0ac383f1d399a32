using UnityEngine;

/// <summary>
/// One reward icon: a card, or an extra item's icon, with its count. A tap on a card opens the
/// card's profile while openCardProfile is set.
/// </summary>
public class CommonReward : MonoBehaviour
{
	public Card cardItem;
	public EXT_UITexture itemIcon;
	public UILabel qnyLabel;
	public bool openCardProfile = true;

	private QuestRewardNewVO data;

	public QuestRewardNewVO Data
	{
		get { return data; }
	}

	public void SetContent(QuestRewardNewVO vo)
	{
		SetContentCustomly(vo, true, openCardProfile, true);
	}

	/// <summary>
	/// null clears the slot; the count shows when showCount and above one; smallCard shows a card
	/// as its small picture instead of the full card.
	/// </summary>
	public void SetContentCustomly(QuestRewardNewVO vo, bool showCount, bool openProfile, bool smallCard)
	{
		data = vo;
		openCardProfile = openProfile;
		bool isCard = vo != null && vo.card != null;
		bool isItem = vo != null && !isCard && vo.extra != null;
		cardItem.gameObject.SetActive(isCard);
		itemIcon.gameObject.SetActive(isItem);
		qnyLabel.gameObject.SetActive(showCount && vo != null && vo.count > 1);
		if (vo == null)
		{
			return;
		}
		qnyLabel.text = "X " + vo.count;
		if (isCard && smallCard)
		{
			cardItem.setSmallCardId(vo.card.id, true);
		}
		else if (isCard)
		{
			cardItem.SetContent(vo.card, null, false, false, null);
		}
		else if (isItem)
		{
			vo.extra.fixData();
			itemIcon.setTexturePath(vo.extra.fix_icon, false);
		}
	}

	public void SetCollisionActive(bool active)
	{
		foreach (Collider c in GetComponentsInChildren<Collider>(true))
		{
			c.enabled = active;
		}
	}

	void OnClick()
	{
		if (openCardProfile && data != null && data.card != null)
		{
			ApplicationFacade.Instance.SendNotification("showCardBrowserfromGacha", data.card);
		}
	}
}
