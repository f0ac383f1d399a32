/*
 * Mediates the card enhance module, forwarding enhance replies, save requests and FTE ping
 * messages to the EnhanceView reached through innerView. An enhanceCardPrepare notification stores
 * a card, and the next getEnhanceCardReply fills the page and makes that card the leader, so the
 * prepare has to arrive first. A successful enhance that brings the card to its maximum level sets
 * a flag that makes the next switch-in send the app rater notification once. Switching out puts
 * the card browser flag, picker dragging and cursor depth back to fixed values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrivetorLab.Core;

public class CardEnhancelMediator : ModuleMediator
{
	new public const string NAME = "CardEnhanceMediator";
	
	/// <summary>
	/// Set by a max-level enhance result; read and cleared on the next switch-in.
	/// </summary>
	bool bShowAppIRater;

	/// <summary>The card whose browser's Enhance opened the module; it becomes the leader once the page is filled.</summary>
	DeckItemVO preparedLeader;
	
	public CardEnhancelMediator(EnhanceView view) 
		: base(NAME, view)
	{

	}
	
	public override string GetModuleName ()
	{
		return "module_card_enhance";
	}
	
	public override void OnRegister()
	{
		base.OnRegister();
	}
	
	public override void OnModuleSwitchedIn ()
	{
		// Cleared before sending, so one max-level enhance requests the rater once.
		if(bShowAppIRater)
		{
			bShowAppIRater = false;
			SendNotification("module_app_irater");
		}

		base.OnModuleSwitchedIn();
		
		innerView.UpdateEnhanceToolbarState();
		
		MainContainer.SetBackground("Bg/bg_deck");
		SendNotification("fte_command_msg", "fte_command_merge");

		// check if stage one completed
		if(!FTEMediator.bIsInFTEScreen && FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage))
		{
	    	SendNotification("fte_command_msg", "fte_command_currency_enhance");
		}
	}
	
	public override System.Collections.Generic.IList<string> ListNotificationInterests()
	{
		IList<string> notiList = base.ListNotificationInterests();
		notiList.Add("getEnhanceCardReply");
		notiList.Add("save_merge");
		notiList.Add("enhanceCardReply");
		notiList.Add("enhanceCardPrepare");
		notiList.Add("menu_option_display_rare");	


		// fte
		notiList.Add("fte_ping_hint_object");
		notiList.Add("fte_ping_drag_object");

		return notiList;
	}
	
	public override void HandleNotification (PureMVC.Interfaces.INotification notification)
	{
		base.HandleNotification(notification);
		switch (notification.Name) 
		{
		case "getEnhanceCardReply":
			innerView.Clear();
	        // The page is cleared, pushed and refilled before the leader is set, so the leader
	        // goes into fresh content; the stored card is then dropped so a later reply does not
	        // reuse it.
	        Push(false, true);
			innerView.SetContent();
			if (preparedLeader != null)
			{
				innerView.SetLeader(preparedLeader);
				preparedLeader = null;
			}
			break;
		case "enhanceCardPrepare":
			preparedLeader = notification.Body as DeckItemVO;
			break;
		case "save_merge":
			innerView.SaveContent();
			CardMergeResultMediator.animCard = innerView.GetASacrifice();
			break;
		case "enhanceCardReply":
			EnhanceResultVO enhanceResultData = notification.Body as EnhanceResultVO;
			innerView.OnEnhanceFinishedReply(enhanceResultData);

			// Compares the new card's level with its maximum: level 50 of 50 arms the rater, 49 of
			// 50 does not.
			if(enhanceResultData.success && enhanceResultData.newCard.level == enhanceResultData.newCard.maxLevel)
			{
				bShowAppIRater = true;
			}
			break;
		case "fte_ping_hint_object":	
			if(innerView == null || !innerView.active)
			{
				return;
			}	
			string pingObjName = notification.Body as string;
			GameObject pingObj = innerView.PingObjectByName(pingObjName);
			// Unity's object truth test: a pong is sent only when the view returned a live object
			// for that name.
			if(pingObj)
			{
				SendNotification("fte_pong_hint_object", pingObj);
			}		
			break;
		case "fte_ping_drag_object":
			if(!innerView.active)
			{
				return;
			}
			string dragDescString = notification.Body as string;
			string prefix = "fte_hint_card_picker_";
			// The body must start with the prefix, and the rest is a comma list of integer picker
			// indices: "fte_hint_card_picker_0,2" pings items 0 and 2 and sends one drag pong for
			// each.
			if(dragDescString.IndexOf(prefix) == 0)
			{
				string itemsDesc = dragDescString.Substring(prefix.Length);
				string[] itemStrs = itemsDesc.Split(',');
				foreach(string itemStr in itemStrs)
				{
					int itemIdx = int.Parse(itemStr);
					GameObject itemObj = innerView.picker.PingItem(itemIdx);
					SendNotification("fte_pong_hint_object_drag", itemObj);
				}
			}			
			break;
		}
	}
	
	public override void OnModuleSwitchedOut ()
	{
		base.OnModuleSwitchedOut();
		
		innerView.UpdateEnhanceToolbarState();
		// Whatever the module set while active, leaving it returns these statics and the picker to
		// these values.
		CardBrowser.bCouldNotBeShown = false;
		innerView.picker.canDragY = true;
		KbUICursor.SCursorZ = 0; // reset dragging content z
	}
	
	public EnhanceView innerView
	{
		get { return ViewComponent as EnhanceView; }
	}
}
