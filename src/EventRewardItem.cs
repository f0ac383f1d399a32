using UnityEngine;

/// <summary>
/// One reward in a reward grid: its extra item's icon and count, or else its first card.
/// </summary>
public class EventRewardItem : MonoBehaviour
{
	public Card cardItem;
	public EXT_UITexture itemIcon;
	public UILabel qnyLabel;

	public void SetContent(RewardVO vo)
	{
		bool isItem = vo.extra != null && vo.extra.Length > 0;
		cardItem.gameObject.SetActive(!isItem);
		itemIcon.gameObject.SetActive(isItem);
		if (isItem)
		{
			RewardItemVO item = vo.extra[0];
			item.fixData();
			itemIcon.setTexturePath(item.fix_icon, false);
			qnyLabel.text = "X " + item.count;
		}
		else
		{
			cardItem.setSmallCardId(vo.card[0].id, true);
			qnyLabel.text = "X " + vo.card[0].count;
		}
	}
}
