/*
 * Routes VIP notifications to VIPMainPage and its tabs. Open requests push the module, start the
 * VIP music and pick a tab. Server replies fill the Buy, Gift and Intro tabs, and push first only
 * when module_vip is not already on top of the stack. showNextIntro carries an open-next-intro
 * request over to the intros reply. The static needRefresh makes the next switch-in refresh status
 * and reload the pack list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VIPMediator : ModuleMediator
{
	public const string NAME = "VIP_mediator";

	/// <summary>
	/// Read and cleared in OnModuleSwitchedIn; VIPLevelUpAnimMediator sets it when a level-up shows
	/// over this page.
	/// </summary>
	public static bool needRefresh = false;

	public VIPMediator(VIPMainPage view ) : base(NAME, view ) 
	{
	}
	
	public VIPMainPage VIPView	{ get { return ViewComponent as VIPMainPage; } }

	public override string GetModuleName()
	{
		return "module_vip";
	}
	
	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> notificationInterests = base.ListNotificationInterests();

		notificationInterests.Add("module_vip");
		notificationInterests.Add("vip_open_intros");
		notificationInterests.Add("notification_get_vip_packs_reply");
		notificationInterests.Add("notification_get_vip_gifts_reply");
		notificationInterests.Add("notification_get_vip_intros_reply");
		notificationInterests.Add("notification_buy_vip_pack_reply");
		notificationInterests.Add("notification_claim_weekly_gift_reply");
		notificationInterests.Add("notification_claim_monthly_gift_reply");
		notificationInterests.Add("fte_vip_start_roll");
		notificationInterests.Add("fte_ping_hint_object");	
		notificationInterests.Add("fte_vip_show_dialog");
		notificationInterests.Add("notification_use_vip_item_reply");
		notificationInterests.Add("vip_open_next_intros");

		return notificationInterests;
	}

	// Receive messages from proxies and commands 
	override public void HandleNotification( PureMVC.Interfaces.INotification notification )
	{
		base.HandleNotification(notification);
		
		switch(notification.Name)
		{
		case "module_vip":
		{
			VIPProxy vipProxy = ApplicationFacade.Instance.RetrieveProxy("VIPProxy") as VIPProxy;

			Push(false, true);
			SoundHelper.PlayBG("MUS/VIP/Loop", true, 1);
			// Opening the page arms the experience bar to grow from empty in the refresh that
			// ShowTab performs.
			VIPView.resetExpSliderAnima(true);

			VIPView.ShowTab(SwitchTabsContainer.EVIPTab.Buy);
			break;
		}
		case "vip_open_intros":
		{
			VIPProxy vipProxy = ApplicationFacade.Instance.RetrieveProxy("VIPProxy") as VIPProxy;
			Push(false, true);
			SoundHelper.PlayBG("MUS/VIP/Loop", true, 1);
			VIPView.ShowTab(SwitchTabsContainer.EVIPTab.Intro);
			// Both intro openings set showNextIntro, which is read when the intros reply arrives;
			// a plain open clears it so an earlier next-intro request isn't carried over.
			showNextIntro = false;
			break;
		}
		case "vip_open_next_intros":
		{
			Push(false, true);
			SoundHelper.PlayBG("MUS/VIP/Loop", true, 1);
			VIPView.ShowTab(SwitchTabsContainer.EVIPTab.Intro);
			showNextIntro = true;
			break;
		}
		case "notification_get_vip_packs_reply":
		{
			ModuleStackProxy proxy = ApplicationFacade.Instance.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
			string moduleName = proxy.PeekModule();
			// Checking the stack top keeps the page from being pushed a second time while it is
			// showing, as when OnModuleSwitchedIn reloads the packs.
			if (moduleName != "module_vip")
			{
				Push(false, true);
				SoundHelper.PlayBG("MUS/VIP/Loop", true, 1);
			}
			
			VIPView.TabsContainer.SetContent(SwitchTabsContainer.EVIPTab.Buy, notification.Body);
			break;
		}
		case "notification_get_vip_gifts_reply":
		{
			VIPView.TabsContainer.SetContent(SwitchTabsContainer.EVIPTab.Gift, notification.Body);
			VIPView.ShowTab(SwitchTabsContainer.EVIPTab.Gift);
			break;
		}
		case "notification_get_vip_intros_reply":
		{
			ModuleStackProxy proxy = ApplicationFacade.Instance.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
			string moduleName = proxy.PeekModule();
			if (moduleName != "module_vip")
			{
				Push(false, true);
				SoundHelper.PlayBG("MUS/VIP/Loop", true, 1);
			}
			
			VIPView.TabsContainer.SetContent(SwitchTabsContainer.EVIPTab.Intro, notification.Body);
			VIPView.ShowTab(SwitchTabsContainer.EVIPTab.Intro);
			
			// Once the Intro tab is filled and shown, the next item is selected if the open came
			// from vip_open_next_intros.
			if (showNextIntro)
			{
				VIPSwitchTabItem_Intro tab = (VIPSwitchTabItem_Intro)VIPView.TabsContainer.GetTab(SwitchTabsContainer.EVIPTab.Intro);
				tab.SelectNextItem();
			}
			
			// The VIP first-time steps start only after the story stage is complete.
			if (FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage))
			{
				SendNotification("fte_command_msg", "fte_command_vip_start");
			}
			break;
		}
		case "notification_buy_vip_pack_reply":
		{
			// The refresh after a purchase animates the bar from its last value, not from empty.
			VIPView.resetExpSliderAnima(false);
			VIPView.RefreshPlayerStatus();
			break;
		}
		case "notification_claim_weekly_gift_reply":
		{
			// A success dialog is shown first. Only after it is confirmed does the Gift tab's
			// weekly view mark the gift claimed, and nothing happens if that tab isn't found.
			ConfirmationVO vo = new ConfirmationVO(DataStr.getString("vip.gift.receiveSuccess"), string.Empty, ConfirmationVO.BUTTON_OK, 
				delegate(bool yes) {
				if (yes)
				{
					VIPSwitchTabItem_Gift tab = (VIPSwitchTabItem_Gift)VIPView.TabsContainer.GetTab(SwitchTabsContainer.EVIPTab.Gift);
					if (tab != null)
					{
						tab.WeeklyGiftView.OnClaimed();
					}
				}
			}, false);
			ApplicationFacade.Instance.SendNotification("showConfirmation", vo);
			break;
		}
		case "notification_claim_monthly_gift_reply":
		{
			// The dialog callback captures this reply, so the monthly view rebuilds from it once
			// the dialog is confirmed.
			VIPGiftPacksVO replyVO = notification.Body as VIPGiftPacksVO;
			ConfirmationVO vo = new ConfirmationVO(DataStr.getString("vip.gift.receiveSuccess"), string.Empty, ConfirmationVO.BUTTON_OK, 
			delegate(bool yes) {
				if (yes)
				{
					VIPSwitchTabItem_Gift tab = (VIPSwitchTabItem_Gift)VIPView.TabsContainer.GetTab(SwitchTabsContainer.EVIPTab.Gift);
					if (tab != null)
					{
						tab.MonthlyGiftView.OnClaimed(replyVO);
					}
				}
			}, false);
			ApplicationFacade.Instance.SendNotification("showConfirmation", vo);
			break;
		}
		
		case "fte_ping_hint_object":
		{
			string hc = notification.Body as string;
			// Only the fte_vip_intro hint is answered, and the answer is the buy tab object.
			if (hc == "fte_vip_intro")
			{
				SendNotification("fte_pong_hint_object", VIPView.buyTab );
			}	
			break;
		}
		case "fte_vip_start_roll":
		{	
			VIPSwitchTabItem_Intro tab = (VIPSwitchTabItem_Intro)VIPView.TabsContainer.GetTab(SwitchTabsContainer.EVIPTab.Intro);
			tab.startScroll();
			break;
		}
		case "fte_vip_show_dialog":
		{
			this.VIPView.fteDialog.showDialog();
			break;
		}
		
		case "notification_use_vip_item_reply":
		{
            VIPView.resetExpSliderAnima(false);
			VIPView.RefreshPlayerStatus();
			
			// Status is refreshed first, then the Buy tab's pack list is told that an item was
			// used.
			VIPSwitchTabItem_Buy tab = (VIPSwitchTabItem_Buy)VIPView.TabsContainer.GetTab(SwitchTabsContainer.EVIPTab.Buy);
			tab.PacksContent.OnUsePack();
			
			break;
		}
		}
	}

	public override void OnModuleSwitchedIn ()
	{
		MainContainer.SetBackground("Bg/bg_deck");
		MainContainer.HideSideBar(false);
		PlayerInfoProxy.Instance().VIPLevelUpEventProcess();
		// The flag is cleared before the reload, so a later switch-in skips it. The packs reply
		// then arrives with module_vip on top and pushes nothing.
		if (needRefresh)
		{
			needRefresh = false;
			VIPView.RefreshPlayerStatus();
			VIPProxy vipProxy = ApplicationFacade.Instance.RetrieveProxy("VIPProxy") as VIPProxy;
			vipProxy.GetVIPPacksList();
		}
	}

	public override void OnModuleSwitchedOut ()
	{
	}

	public void OnClose()
	{
		this.Pop(true);
		MainContainer.ShowScreenMask(false, false, false);
	}
	
	private bool showNextIntro = false;
}
