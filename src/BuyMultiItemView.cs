using PrivetorLab.Core;
using PrivetorUtilities;
using UnityEngine;

/// <summary>
/// The buy prompt: the item's name, the count to buy and its cost, the buy and cancel buttons. A
/// tap on a button is passed to the action handler as "ac_buy" or "ac_cancel".
/// </summary>
public class BuyMultiItemView : MonoBehaviour
{
	public const string AC_BUY = "ac_buy";
	public const string AC_CANCEL = "ac_cancel";

	public UILabel lb_name;
	public UILabel lb_count;
	public UILabel lb_cost;
	public GameObject btn_buy;
	public GameObject btn_cancel;
	public IActionHandler actionHandler;

	void Awake()
	{
		Utils.BindButtonClickEvent(btn_buy, "OnBuyClick", gameObject);
		Utils.BindButtonClickEvent(btn_cancel, "OnCancelClick", gameObject);
	}

	public void SetContent(ItemVO item, int count)
	{
		lb_name.text = item.itemName;
		lb_count.text = "x" + count;
		lb_cost.text = item.CostText(count);
	}

	public void OnBuyClick()
	{
		actionHandler.handleAction(AC_BUY, null, this);
	}

	public void OnCancelClick()
	{
		actionHandler.handleAction(AC_CANCEL, null, this);
	}
}
