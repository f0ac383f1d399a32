using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// The use-item prompt ("module_use_item_prompt", a UseItemConfirmationVO): the item list is asked
/// for again, then the prompt opens over the current screen with the item and the count held. Use
/// spends count of the item; buy buys the missing ones (all count where the held ones are ignored),
/// then spends them where the prompt may use the item directly. Either closes the prompt and calls
/// the callback with true; cancel closes it and calls it with false.
/// </summary>
public class UseItemPromptMediator : GameModuleMediator
{
	public new const string NAME = "UseItemPromptMediator";

	private UseItemConfirmationVO current;
	private bool opening;
	private string pending;

	public UseItemPromptMediator(UseItemPromptView view)
		: base(NAME, view)
	{
		view.actionHandler = this;
	}

	private ItemProxy items
	{
		get { return Facade.RetrieveProxy(ItemProxy.NAME) as ItemProxy; }
	}

	private int missing
	{
		get { return current.count - (current.ignoreHave ? 0 : items.GetItemCount(current.itemId)); }
	}

	public override string GetModuleName()
	{
		return "module_use_item_prompt";
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = base.ListNotificationInterests();
		list.Add("module_use_item_prompt");
		list.Add("item_list_updated");
		list.Add("buy_item_ok");
		list.Add("useItemComplete");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);
		switch (notification.Name)
		{
		case "module_use_item_prompt":
			current = notification.Body as UseItemConfirmationVO;
			opening = true;
			pending = null;
			items.GetItemsManifest(null, null);
			break;
		case "item_list_updated":
			ItemVO item = current == null ? null : items.FindItem(current.itemId);
			if (item != null && (opening || isActive))
			{
				(ViewComponent as UseItemPromptView).SetContent(current, item, missing);
				if (opening)
				{
					opening = false;
					Push(true, false);
				}
			}
			break;
		case "buy_item_ok":
			if (pending == UseItemPromptView.AC_BUY)
			{
				if (current.canUseDirectly)
				{
					handleAction(UseItemPromptView.AC_USE, null, this);
				}
				else
				{
					Close(true);
				}
			}
			break;
		case "useItemComplete":
			if (pending == UseItemPromptView.AC_USE)
			{
				Close(true);
			}
			break;
		}
	}

	public override void handleAction(string action, object data, object sender)
	{
		pending = action;
		if (action == UseItemPromptView.AC_USE)
		{
			items.UseItem(current.itemId, current.count);
		}
		else if (action == UseItemPromptView.AC_BUY)
		{
			items.BuyItems(current.itemId, missing);
		}
		else
		{
			Close(false);
		}
	}

	private void Close(bool used)
	{
		UseItemConfirmationVO vo = current;
		current = null;
		pending = null;
		Pop(true);
		if (vo.callback != null)
		{
			vo.callback(used);
		}
	}
}
