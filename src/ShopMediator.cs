using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// The shop screen: the shop list ("getShopListOk") opens it; a purchase ("buy_item_ok") lists the
/// items again, and "item_list_updated" redraws their counts.
/// </summary>
public class ShopMediator : ModuleMediator
{
	public new const string NAME = "ShopMediator";

	public ShopMediator(ShopView view) : base(NAME, view) { }

	public override string GetModuleName()
	{
		return "module_shop";
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = base.ListNotificationInterests();
		list.Add("getShopListOk");
		list.Add("buy_item_ok");
		list.Add("item_list_updated");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);
		ShopView view = ViewComponent as ShopView;
		switch (notification.Name)
		{
		case "getShopListOk":
			view.SetContent(notification.Body as ItemVO[]);
			Push(false, true);
			break;
		case "buy_item_ok":
			view.SetContent(notification.Body as ItemVO[]);
			break;
		case "item_list_updated":
			view.Refresh();
			break;
		}
	}
}
