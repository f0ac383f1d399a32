using UnityEngine;

/// <summary>
/// One VIP pack: name, description, cost ("type:amount", the amount shown) and a buy button.
/// </summary>
public class VIPPackItem : MonoBehaviour
{
	public UILabel NameLabel;
	public UILabel DescLabel;
	public UILabel CostLabel;
	public UIEventListener BuyButton;

	private ItemVO pack;

	void Start()
	{
		BuyButton.onClick = OnBuyClicked;
	}

	public void SetContent(ItemVO item)
	{
		pack = item;
		NameLabel.text = item.itemName;
		DescLabel.text = item.itemDesc;
		string[] cost = (item.normalCost ?? string.Empty).Split(':');
		CostLabel.text = cost[cost.Length - 1];
	}

	private void OnBuyClicked(GameObject go)
	{
		SoundHelper.PlaySFX("UI/Button/Tap", SoundCategory.UI);
		VIPProxy vipProxy = ApplicationFacade.Instance.RetrieveProxy("VIPProxy") as VIPProxy;
		vipProxy.BuyVIPPack(pack.itemId);
	}
}
