/*
 * Extends the module-stack handling inherited from ModuleMediator with one more notification,
 * loadInfoOk. When loadInfoOk arrives, the home screen is either refreshed in place or pushed onto
 * the stack. A refresh sets the home background, fills the view from the cached player info and
 * then runs the VIP level-up processing.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// The home screen's mediator: the home information loaded shows the home screen.
/// </summary>
public class HomePanelMediator : ModuleMediator
{
	public new const string NAME = "HomePanelMediator";
	public const string BACKGROUND = "Bg/bg_home";

	public HomePanelMediator(HomePanelView view)
		: base(NAME, view)
	{
	}

	public HomePanelView homePanelView
	{
		get { return ViewComponent as HomePanelView; }
	}

	public static void ShowBackgroundAni()
	{
		MainContainer.SetBackground(BACKGROUND);
	}

	public override string GetModuleName()
	{
		return "module_home";
	}

	public override IList<string> ListNotificationInterests()
	{
		// Adding to the base list keeps the stack's show and hide notifications, which the base
		// HandleNotification needs.
		IList<string> list = base.ListNotificationInterests();
		list.Add("loadInfoOk");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		// The base call runs first, so show and hide for this module are still handled here.
		base.HandleNotification(notification);
		if (notification.Name == "loadInfoOk")
		{
			ModuleStackProxy stack = Facade.RetrieveProxy(ModuleStackProxy.NAME) as ModuleStackProxy;
			// When home is already on top it is refreshed directly. Otherwise it is pushed with
			// needBottom true, and its later moduleStackShow calls OnModuleSwitchedIn.
			if (stack.PeekModule() == GetModuleName())
			{
				OnModuleSwitchedIn();
			}
			else
			{
				Push(false, true);
			}
		}
	}

	public override void OnModuleSwitchedIn()
	{
		MainContainer.SetBackground(BACKGROUND);
		PlayerInfo info = PlayerInfoProxy.GetPlayerInfo();
		// While no player info is cached, the labels keep their old text, but the VIP processing
		// below still runs.
		if (info != null)
		{
			homePanelView.SetContent(info);
		}
		PlayerInfoProxy.Instance().VIPLevelUpEventProcess();
	}
}
