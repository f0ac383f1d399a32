using UnityEngine;

/// <summary>
/// The VIP screen's tabs: one page shown at a time. The first time a tab is shown its content is
/// asked of VIPProxy, and the reply fills it through SetContent; Release makes the next showing ask
/// again.
/// </summary>
public class SwitchTabsContainer : MonoBehaviour
{
	public enum EVIPTab
	{
		Buy,
		Intro,
		Gift,
	}

	public VIPSwitchTabItem_Buy BuyTab;
	public VIPSwitchTabItem_Intro IntroTab;
	public VIPSwitchTabItem_Gift GiftTab;

	public UIEventListener BuyButton;
	public UIEventListener IntroButton;
	public UIEventListener GiftButton;

	private bool[] filled = new bool[3];

	void Start()
	{
		BuyButton.onClick = delegate(GameObject go) { ShowTab(EVIPTab.Buy); };
		IntroButton.onClick = delegate(GameObject go) { ShowTab(EVIPTab.Intro); };
		GiftButton.onClick = delegate(GameObject go) { ShowTab(EVIPTab.Gift); };
	}

	public MonoBehaviour GetTab(EVIPTab tab)
	{
		switch (tab)
		{
		case EVIPTab.Buy:
			return BuyTab;
		case EVIPTab.Intro:
			return IntroTab;
		default:
			return GiftTab;
		}
	}

	public void ShowTab(EVIPTab tab)
	{
		BuyTab.gameObject.SetActive(tab == EVIPTab.Buy);
		IntroTab.gameObject.SetActive(tab == EVIPTab.Intro);
		GiftTab.gameObject.SetActive(tab == EVIPTab.Gift);
		if (filled[(int)tab])
		{
			return;
		}
		VIPProxy vipProxy = ApplicationFacade.Instance.RetrieveProxy("VIPProxy") as VIPProxy;
		switch (tab)
		{
		case EVIPTab.Buy:
			vipProxy.GetVIPPacksList();
			break;
		case EVIPTab.Intro:
			vipProxy.GetVIPIntrosList();
			break;
		case EVIPTab.Gift:
			vipProxy.GetVIPGiftsList();
			break;
		}
	}

	public void SetContent(EVIPTab tab, object body)
	{
		filled[(int)tab] = true;
		switch (tab)
		{
		case EVIPTab.Buy:
			BuyTab.SetContent(body as VIPPacksVO);
			break;
		case EVIPTab.Intro:
			IntroTab.SetContent(body as VIPIntroVO);
			break;
		case EVIPTab.Gift:
			GiftTab.SetContent(body as VIPGiftPacksVO);
			break;
		}
	}

	public void Release()
	{
		filled = new bool[3];
		GiftTab.MonthlyGiftView.ClearContent();
	}
}
