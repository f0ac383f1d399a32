using UnityEngine;
using PrivetorUtilities;

/// <summary>
/// The bar across the top of a screen: the home button, the centre title and the player's gold
/// and card count. A status shows once its value is set; null values are read from the player.
/// </summary>
public class TopStatusBar : MonoBehaviour
{
	public UIImageButton GoHomeTrigger;
	public UILabel CenterTitle;
	public UILabel Gold;
	public UILabel CardNum;

	void Awake()
	{
		UIEventListener.Get(GoHomeTrigger.gameObject).onClick = OnGoHome;
	}

	private UILabel GetLabel(EStatusComponentID id)
	{
		switch (id)
		{
		case EStatusComponentID.ESC_CenterTitle:
			return CenterTitle;
		case EStatusComponentID.ESC_Gold:
			return Gold;
		case EStatusComponentID.ESC_CardNum:
			return CardNum;
		}
		return null;
	}

	public void HideAll()
	{
		CenterTitle.gameObject.SetActive(false);
		Gold.gameObject.SetActive(false);
		CardNum.gameObject.SetActive(false);
	}

	/// <summary>
	/// args[0] is the text, or a string array whose first entry is.
	/// </summary>
	public void SetStatusValue(EStatusComponentID id, object[] args)
	{
		UILabel label = GetLabel(id);
		if (label == null)
		{
			return;
		}
		label.gameObject.SetActive(true);
		if (args != null && args.Length > 0)
		{
			string[] strs = args[0] as string[];
			Utils.SetLabel(label, strs != null ? strs[0] : args[0].ToString());
			return;
		}
		PlayerInfo info = PlayerInfoProxy.GetPlayerInfo();
		if (info == null)
		{
			return;
		}
		if (id == EStatusComponentID.ESC_Gold)
		{
			Utils.SetLabel(label, info.gold.ToString());
		}
		else if (id == EStatusComponentID.ESC_CardNum)
		{
			Utils.SetLabel(label, info.curCard + "/" + info.maxCard);
		}
	}

	public void SetClickResponse(EStatusComponentID id, OnTopBarClickedDelegate response)
	{
		UILabel label = GetLabel(id);
		if (label != null)
		{
			UIEventListener.Get(label.gameObject).onClick = delegate(GameObject go) { response(id); };
		}
	}

	void OnGoHome(GameObject go)
	{
		ApplicationFacade.Instance.SendNotification("menu_option_go_home");
	}
}
