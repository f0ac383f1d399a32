/*
 * Opens a module that needs an extra parameter, read from the parameter field of an
 * OpenModuleWithParameterVO. A few keys store the parameter in proxy state and then trigger that
 * proxy's load. The arena key and unknown keys are forwarded to sideBarClick, which does the usual
 * module opening. The map-focus and inbox keys send their own notifications.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class OpenModuldWithParameterCommand : SimpleCommand
{
	public OpenModuldWithParameterCommand()
	{
	}

	public override void Execute(INotification notification)
	{
		// The body must be a non-null OpenModuleWithParameterVO, or the moduleKey read throws.
		OpenModuleWithParameterVO openModuleWithParameterVO = notification.Body as OpenModuleWithParameterVO;
		string moduleKey = openModuleWithParameterVO.moduleKey;
		switch (moduleKey)
		{
			case "module_gacha":
                GachaProxy gachaProxy = Facade.RetrieveProxy("GachaProxy") as GachaProxy;
				gachaProxy.resetPosition = true;
				gachaProxy.GetGacha(openModuleWithParameterVO.parameter);
				break;
			case "focus_city_on_map":
				Facade.SendNotification("on_focus_city_on_map",openModuleWithParameterVO);
				break;
			case "module_buy_gems":
                PaymentProxy paymentProxy = Facade.RetrieveProxy("PaymentProxy") as PaymentProxy;
				// focusId is static and is set before Payouts runs.
				PaymentProxy.focusId = openModuleWithParameterVO.parameter;
				paymentProxy.Payouts();
				break;
			case "open_minigame":
				MiniGameProxy miniGameProxy = ApplicationFacade.Instance.RetrieveProxy("MiniGameProxy") as MiniGameProxy;
				string miniGameParameter = openModuleWithParameterVO.parameter;
				string search = "MiniGame_";
				// Replace removes every "MiniGame_" prefix occurrence, so "MiniGame_12" becomes
				// "12" and the ID becomes 12. Any text that is not a plain integer makes int.Parse
				// throw FormatException.
				string miniGameIdText = miniGameParameter.Replace(search, string.Empty);
				MiniGameProxy.miniGameID = int.Parse(miniGameIdText);
				miniGameProxy.GetMiniGame();
				break;
			case "module_pvp":
				// When the arena is locked, eventBigArenaId keeps its previous value, but
				// sideBarClick is still sent.
				if (!PlayerInfoProxy.Instance().data.arenaLocked)
				{
					string arenaParameter = openModuleWithParameterVO.parameter;
					string search2 = "Arena_";
					string arenaIdText = arenaParameter.Replace(search2, string.Empty);
					PVPProxy.eventBigArenaId = int.Parse(arenaIdText);
				}
				ApplicationFacade.Instance.SendNotification("sideBarClick", openModuleWithParameterVO.moduleKey);
				break;
			case "module_event_center":
				EventCenterProxy eventCenterProxy = Facade.RetrieveProxy("EventCenterProxy") as EventCenterProxy;
				EventCenterProxy.focusPosId = openModuleWithParameterVO.parameter;
				eventCenterProxy.GetEventCenter();
				break;
            case "module_inbox":
                // The parameter is not used here; the inbox opens on its ADMINISTRATE category.
                ApplicationFacade.Instance.SendNotification("module_inbox", InboxMenu.Category.ADMINISTRATE);
                break;
			default:
				// Only the key is forwarded, and the parameter is dropped.
				ApplicationFacade.Instance.SendNotification("sideBarClick", openModuleWithParameterVO.moduleKey);
				break;
		}
	}
}
