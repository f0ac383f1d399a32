using PrivetorLab.Core;
using PrivetorUtilities;
using UnityEngine;

/// <summary>
/// The use-item prompt: its text (the item's description when it has none), the item's name, the
/// count held, the use button, the buy button with the cost of the missing ones, and cancel. A tap
/// on a button is passed to the action handler as "ac_use", "ac_buy" or "ac_cancel".
/// </summary>
public class UseItemPromptView : MonoBehaviour
{
	public const string AC_USE = "ac_use";
	public const string AC_BUY = "ac_buy";
	public const string AC_CANCEL = "ac_cancel";

	public UILabel lb_desc;
	public UILabel lb_name;
	public UILabel lb_have;
	public GameObject btn_use;
	public GameObject btn_buy;
	public UILabel lb_buy;
	public UILabel lb_cost;
	public GameObject btn_cancel;
	public IActionHandler actionHandler;

	void Awake()
	{
		Utils.BindButtonClickEvent(btn_use, "OnUseClick", gameObject);
		Utils.BindButtonClickEvent(btn_buy, "OnBuyClick", gameObject);
		Utils.BindButtonClickEvent(btn_cancel, "OnCancelClick", gameObject);
	}

	/// <summary>
	/// Use shows when the prompt may use the item and none are missing, buy when some are.
	/// </summary>
	public void SetContent(UseItemConfirmationVO vo, ItemVO item, int missing)
	{
		lb_desc.text = string.IsNullOrEmpty(vo.text) ? item.itemDesc : vo.text;
		lb_name.text = item.itemName;
		lb_have.text = "x" + item.itemCount;
		btn_use.SetActive(vo.canUseDirectly && missing <= 0);
		btn_buy.SetActive(missing > 0);
		lb_buy.text = string.IsNullOrEmpty(vo.buttonText) ? DataStr.getString("common.buy") : vo.buttonText;
		lb_cost.text = item.CostText(missing);
	}

	public void OnUseClick()
	{
		actionHandler.handleAction(AC_USE, null, this);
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
