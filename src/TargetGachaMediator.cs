/*
 * Runs the target-summon module. A request notification asks GachaProxy for target data, and the
 * reply notification pushes the module, stores the TargetGachaVO in tgvo and fills the view. The
 * constructor makes this mediator the view's action handler, so confirm, clear and close come back
 * through handleAction. Confirm and clear both send the chosen card, or null, with the stored
 * gacha id, and confirm and back also clear the marked card and pop the module. tgvo must have
 * been set by a reply before any action or back arrives.
 */
using System.Collections.Generic;
using PrivetorUtilities;
using PureMVC.Interfaces;
using PrivetorLab.Core;

public class TargetGachaMediator : GameModuleMediator
{
	public new const string NAME = "TargetGachaMediator";
	private TargetGachaVO tgvo;
	public TargetGachaMediator(TargetGachaView view):base(NAME,view)
	{
		view.actionHandler = this;
	}
	
	public override string GetModuleName ()
	{
		return "moudle_target_gacha";
	}
	
	
	#region implement the super class
	public override void OnRegister ()
	{
		base.OnRegister ();
	}
	
	public override IList<string> ListNotificationInterests ()
	{
		IList<string> topics = base.ListNotificationInterests();
		topics.Add("moudle_target_gacha");
		topics.Add("moudle_target_gacha_ret");
		topics.Add("menu_option_target_gacha_back");
		topics.Add("module_help_target_gacha");
		return topics;
	}
	
	public override void HandleNotification (INotification notification)
	{
		base.HandleNotification (notification);
		switch(notification.Name)
		{
		case "moudle_target_gacha":
			GachaItemVO gvo = notification.Body as GachaItemVO;
			GachaProxy gachaProxy = Facade.RetrieveProxy("GachaProxy") as GachaProxy;
			// This case only forwards the request. The view is shown in the
			// "moudle_target_gacha_ret" case.
			gachaProxy.GetTargetGacha(gvo);
			break;
		case "moudle_target_gacha_ret":
			Push(false, true);
			tgvo = notification.Body as TargetGachaVO;
			targetGachaView.setContent(tgvo);
			// The first-target FTE message is sent each time the data arrives.
			SendNotification( "fte_command_msg","fte_command_first_target_gacha");
			break;
		case "menu_option_target_gacha_back":
			ClearMarkedCard();
			Pop(true);
			break;
		case "module_help_target_gacha":
			// Help replays the same FTE message.
			SendNotification( "fte_command_replay_msg","fte_command_first_target_gacha");
			break;
		}
	}
	#endregion
	#region implement the IAction
	public override void handleAction(string action,object data, object sender)
	{
		switch(action)
		{
		case TargetGachaView.TG_CONFIRM:
			TargetGachaMarkedVO dataVO = new TargetGachaMarkedVO();
			dataVO.gachaId = tgvo.gachaID;
			// data is the marked card's DeckItemVO, or null when no card is marked.
			dataVO.targetCardVO = data as DeckItemVO;
			SendNotification( "notification_confirm_target_gacha_card",dataVO);
			ClearMarkedCard();
			Pop(true);
			break;
		case TargetGachaView.TG_CLEAR:
			TargetGachaMarkedVO clearVO = new TargetGachaMarkedVO();
			clearVO.gachaId = tgvo.gachaID;
			clearVO.targetCardVO = null;
			// Sends the same notification as confirm, but with a null card and without leaving the
			// module.
			SendNotification( "notification_confirm_target_gacha_card",clearVO);
			break;
		case TargetGachaView.TG_CLOSE:
			ClearMarkedCard();
			break;
		}
	}
	#endregion
	
	public TargetGachaView targetGachaView
	{
		get{return ViewComponent as TargetGachaView;}
	}
	
	public override void OnModuleSwitchedIn ()
	{
		base.OnModuleSwitchedIn ();
		// Redraws the selected card whenever the module returns to the front.
		targetGachaView.ShowSelectedCard();
	}
	
	private void ClearMarkedCard()
	{
		// Clears tgvo's own state, then the view's checkbox and page.
		tgvo.Clear();
		targetGachaView.Reset();
	}
	
}
