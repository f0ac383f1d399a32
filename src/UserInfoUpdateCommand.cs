/*
 * Applies a new PlayerInfo. It updates the active FTE state, stores the info in PlayerInfoProxy,
 * sends FTE squad messages and a level-up ads trigger, and then refreshes both AP/BP displays.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class UserInfoUpdateCommand : SimpleCommand
{
	public UserInfoUpdateCommand()
	{
	}

	public override void Execute(INotification notification)
	{
		PlayerInfo body = notification.Body as PlayerInfo;
		// A null or non-PlayerInfo body makes the whole command do nothing.
		if (body != null)
		{
			FTEProxy fTEProxy = Facade.RetrieveProxy("FTEProxy") as FTEProxy;
			fTEProxy.UpdateActive(body.fte);
			PlayerInfoProxy playerInfoProxy = Facade.RetrieveProxy("PlayerInfoProxy") as PlayerInfoProxy;
			playerInfoProxy.data = body;
			// maxSquad holds a single value, so at most one of these two messages is sent: 2 sends
			// squad_2, 3 sends squad_3, and any other value sends neither.
			if (body.maxSquad == 2)
			{
				SendNotification("fte_command_msg", "fte_command_squad_2");
			}
			if (body.maxSquad == 3)
			{
				SendNotification("fte_command_msg", "fte_command_squad_3");
			}
			if (body.levelup != null)
			{
				// Any non-null levelup value sends the Reach_Level interstitial trigger.
				SendNotification("notification_interstitial_ads_type", INTERSTITIALADS_TRIGGERTYPE.Reach_Level);
			}
			// Both displays refresh only after playerInfoProxy.data has been replaced.
			MainContainer._instance.apBp.SetContent();
			HomePanelMediator homePanelMediator = Facade.RetrieveMediator("HomePanelMediator") as HomePanelMediator;
			homePanelMediator.homePanelView.aBP.SetContent();
		}
	}
}
