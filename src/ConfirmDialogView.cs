using PrivetorLab.Core;
using PrivetorUtilities;
using UnityEngine;

/// <summary>
/// The confirmation dialog: title, message, bottom tip and the OK and Cancel buttons that the
/// button flag asks for, over a mask that keeps touches from the screens beneath unless the
/// confirmation ignores the mask. A tap on a button is passed to the action handler as "ac_ok" or
/// "ac_cancel".
/// </summary>
public class ConfirmDialogView : MonoBehaviour
{
	public const string AC_OK = "ac_ok";
	public const string AC_CANCEL = "ac_cancel";

	public UILabel lb_title;
	public UILabel lb_desc;
	public UILabel lb_bottomtips;
	public GameObject btn_ok;
	public GameObject btn_cancel;
	public UILabel lb_ok;
	public UILabel lb_cancel;
	public GameObject mask;
	public IActionHandler actionHandler;

	void Awake()
	{
		Utils.BindButtonClickEvent(btn_ok, "OnOkClick", gameObject);
		Utils.BindButtonClickEvent(btn_cancel, "OnCancelClick", gameObject);
	}

	public void SetContent(ConfirmationVO vo)
	{
		lb_title.text = vo.title;
		lb_desc.text = vo.description;
		lb_bottomtips.text = vo.bottomtips;
		bool retry = vo.buttonFlag == (int)ConfirmDialogMediator.DialogType.DIALOG_RETRY;
		btn_ok.SetActive(retry || (vo.buttonFlag & ConfirmationVO.BUTTON_OK) != 0);
		btn_cancel.SetActive(!retry && (vo.buttonFlag & ConfirmationVO.BUTTON_CANCEL) != 0);
		lb_ok.text = retry ? DataStr.getLocalString("common.retry") : vo.okKey;
		lb_cancel.text = vo.cancelKey;
		mask.SetActive(!vo.IngoreMask);
	}

	public void OnOkClick()
	{
		actionHandler.handleAction(AC_OK, null, this);
	}

	public void OnCancelClick()
	{
		actionHandler.handleAction(AC_CANCEL, null, this);
	}
}
