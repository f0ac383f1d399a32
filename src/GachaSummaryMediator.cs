/*
 * Connects the GachaSummary view to notifications. A new summon result replaces any summary
 * already on top of the module stack, pushes the module, fills the view and, when cards were
 * drawn, announces them as new cards. Leaving the multi-draw summary clears
 * GachaProxy.isMultiSummary before popping the stack. A retry result replaces the focused card
 * with its first drawn card.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PrivetorUtilities;

/// <summary>
/// GachaSummaryMediator - mediator for GachaSummary
/// </summary>
public class GachaSummaryMediator : ModuleMediator  
{
	// Cannonical name
	public new const string NAME = "GachaSummaryMediator";
	
	public GachaSummaryMediator(GachaSummary view):base(NAME, view){}
	
	override public string GetModuleName()
	{
		return "module_gacha_summary";
	}

	public override void OnRegister()
	{
		base.OnRegister();
	
	}
	
	public GachaSummary gachaSummary
	{
		get{return ViewComponent as GachaSummary;}
	}
	
	// Handle Notifications
	public override System.Collections.Generic.IList<string> ListNotificationInterests()
	{
		IList<string> topics = base.ListNotificationInterests();
		topics.Add("module_gacha_summary");
		topics.Add("module_pop_stack_multi_gacha");
		topics.Add("vipRetryMultiReplace");
		return topics;
	}
	
	public override void HandleNotification (PureMVC.Interfaces.INotification notification)
	{
		base.HandleNotification (notification);
		
		switch(notification.Name)
		{
		case "module_gacha_summary":
			GachaResultVO vo = notification.Body as GachaResultVO;
			ModuleStackProxy stackProxy = ApplicationFacade.Instance.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
			// Popping the current summary first keeps consecutive results from stacking one
			// summary on another.
			string topName = stackProxy.PeekModule();
			if(topName == "module_gacha_summary")
				Pop(false);
		
			Push(false, true);
			gachaSummary.SetViewContent(vo);
			
			// An empty draw sends no new-card notification.
			if(vo.drop.cardList.Length > 0)
				SendNotification("module_get_new_card",vo.drop.cardList);
			break;
		case "module_pop_stack_multi_gacha":
			GachaProxy gp = ApplicationFacade.Instance.RetrieveProxy("GachaProxy") as GachaProxy;
			gp.isMultiSummary = false;
			
			SendNotification("popModuleStack");
			break;
		case "vipRetryMultiReplace":
			GachaResultVO replaceVO = notification.Body as GachaResultVO;
			
			// Only the first card of the retry result is used.
			DeckItemVO card = replaceVO.drop.cardList[0];
			gachaSummary.replaceCard(card);
			break;
		}
	}

	public override void OnModuleSwitchedIn ()
	{
		// Sets this module's background each time it comes to the front.
		MainContainer.SetBackground("Bg/bg_deck");
	}
	
}
