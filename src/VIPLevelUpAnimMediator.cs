/*
 * Shows the VIP level-up overlay as a pushed module. A notification_vip_level_up_stat body sets
 * whether the overlay may appear. A later module_vip_level_up_anim pushes it only if that flag is
 * set, the story first-time stage is complete and no such stage is running. Switching in loads the
 * wing textures and starts the view's animation, switching out unloads them, and a click on the
 * view pops the module.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VIPLevelUpAnimMediator : ModuleMediator
{
	public const string NAME = "VIPLevelUpAnimMediator";

	private bool canShow = false;

	public VIPLevelUpAnimMediator(VIPLevelUpAnimView view) : base("VIPLevelUpAnimMediator", view) 
	{
		// The view calls this delegate from its OnClick, after it has reset its tweens.
		view.onClickHandler = new UIEventListener.VoidDelegate(onClose);
	}

	public override void OnRegister()
	{
		base.OnRegister ();
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> notificationInterests = base.ListNotificationInterests();

		notificationInterests.Add("module_vip_level_up_anim");
		notificationInterests.Add("notification_vip_level_up_stat");

		return notificationInterests;
	}

	public override string GetModuleName()
	{
		return "module_vip_level_up_anim";
	}

	public VIPLevelUpAnimView vipLevelUpAnimView { get { return ViewComponent as VIPLevelUpAnimView; } }

	public override void OnModuleSwitchedIn ()
	{
		TextureHelper.SetTexture(vipLevelUpAnimView.LeftWing, TextureManager.Instance.GetLevelUpWing());
		TextureHelper.SetTexture(vipLevelUpAnimView.RightWing, TextureManager.Instance.GetLevelUpWing());
		vipLevelUpAnimView.SetContent ();
	}

	public override void OnModuleSwitchedOut ()
	{
		TextureHelper.UnloadTexture(vipLevelUpAnimView.LeftWing);
		TextureHelper.UnloadTexture(vipLevelUpAnimView.RightWing);
	}

	// Receive messages from proxies and commands 
	override public void HandleNotification( PureMVC.Interfaces.INotification notification )
	{
		base.HandleNotification(notification);

		switch(notification.Name)
		{
		case "module_vip_level_up_anim":
			if (canShow && FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage) && !FTEProxy.IsInFTEStage())
			{
				ModuleStackProxy proxy = ApplicationFacade.Instance.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
				string moduleName = proxy.PeekModule();
				if (moduleName == "module_vip")
				{
					// When the VIP page is on top of the stack, this flag makes VIPMediator
					// refresh status and packs when the page is switched back in after the overlay
					// pops.
					VIPMediator.needRefresh = true;
				}
				Push(true, true);
				SoundHelper.PlaySFX("SFX/LevelUp", SoundCategory.UI);
				PlayerInfoProxy.Instance().VIPLevelUpOK();
				SendNotification("notification_vip_level_up", false);
			}
			break;
		case "notification_vip_level_up_stat":
			// The body is cast to bool, and the value holds until the next stat notification.
			canShow = (bool)notification.Body;
			break;
		}
	}

	public void onClose(GameObject obj)
	{
		Pop(true);
		MainContainer.DisableTouchForAWhile();
	}
}
