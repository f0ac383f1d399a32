using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// The buy prompt ("show_buy_multi_item", a BuyMultiItemMessageVO): the item list is asked for
/// again, then the prompt opens over the current screen with the item, the count and its cost. Buy
/// buys them and closes the prompt once bought; cancel closes it.
/// </summary>
public class BuyMultiItemMediator : GameModuleMediator
{
	public new const string NAME = "BuyMultiItemMediator";

	private BuyMultiItemMessageVO current;
	private bool opening;
	private bool buying;

	public BuyMultiItemMediator(BuyMultiItemView view)
		: base(NAME, view)
	{
		view.actionHandler = this;
	}

	private ItemProxy items
	{
		get { return Facade.RetrieveProxy(ItemProxy.NAME) as ItemProxy; }
	}

	public override string GetModuleName()
	{
		return "module_buy_multi_item";
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = base.ListNotificationInterests();
		list.Add("show_buy_multi_item");
		list.Add("item_list_updated");
		list.Add("buy_item_ok");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);
		switch (notification.Name)
		{
		case "show_buy_multi_item":
			current = notification.Body as BuyMultiItemMessageVO;
			opening = true;
			buying = false;
			items.GetItemsManifest(null, null);
			break;
		case "item_list_updated":
			ItemVO item = current == null ? null : items.FindItem(current.itemId);
			if (item != null && opening)
			{
				opening = false;
				(ViewComponent as BuyMultiItemView).SetContent(item, current.count);
				Push(true, false);
			}
			break;
		case "buy_item_ok":
			if (buying)
			{
				Close();
			}
			break;
		}
	}

	public override void handleAction(string action, object data, object sender)
	{
		if (action == BuyMultiItemView.AC_BUY)
		{
			buying = true;
			items.BuyItems(current.itemId, current.count);
		}
		else
		{
			Close();
		}
	}

	private void Close()
	{
		current = null;
		buying = false;
		Pop(true);
	}
}
