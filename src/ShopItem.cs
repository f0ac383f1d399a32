using UnityEngine;

/// <summary>
/// One item of the shop: its name, the count the player holds, its cost ("resource:amount") and a
/// buy button that buys one.
/// </summary>
public class ShopItem : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel countLabel;
	public UILabel costLabel;
	public UIEventListener buyButton;
	public ItemVO item;

	void Awake()
	{
		buyButton.onClick = OnBuy;
	}

	public void SetContent(ItemVO vo)
	{
		item = vo;
		nameLabel.text = vo.itemName;
		countLabel.text = "x" + vo.itemCount;
		costLabel.text = (vo.normalCost ?? string.Empty).Replace(':', ' ');
	}

	void OnBuy(GameObject go)
	{
		(ApplicationFacade.Instance.RetrieveProxy(ItemProxy.NAME) as ItemProxy).BuyItems(item.itemId, 1);
	}
}
