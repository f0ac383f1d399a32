/*
 * Drives the card upgrade animation screen. A "module_upgrade_card_anim" notification passes a
 * DeckItemVO array to the view and pushes the module. Switching in hides the side bar, clears the
 * background, pauses music and starts the evolve sound; switching out resumes music.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class UpgradeCardAnimMediator : ModuleMediator
{
	public new const string NAME = "UpgradeCardAnimMediator";
	
	public UpgradeCardAnimMediator( UpgradeCardAnimView view ) : base(NAME, view)
	{ 
		// Clicks on the view close the module through onClose.
		view.clickHandler = onClose;
	}
	
	public override void OnRegister()
	{
		base.OnRegister();
	}
	
	public override IList<string> ListNotificationInterests()
	{
		IList<string> lst = base.ListNotificationInterests();
		lst.Add("module_upgrade_card_anim");
		return lst;
	}
	
	public override string GetModuleName()
	{
		return "module_upgrade_card_anim";
	}
	
	public override void OnModuleSwitchedIn()
	{
		MainContainer.HideSideBar(true, null);
		MainContainer.SetBackground(string.Empty);
		
		SoundHelper.PauseBG();
		SoundHelper.PlaySFX("SFX/EvolveAnim", SoundCategory.UI);
	}
	
	public override void OnModuleSwitchedOut()
	{
		SoundHelper.ContineBG();
	}
	
	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);
		
		switch(notification.Name)
		{
		case "module_upgrade_card_anim":
		{
			DeckItemVO[] newItems = notification.Body as DeckItemVO[];
			upgradeCardAnimView.SetContent(newItems);
			
			Push(false, true);
			break;
		}
		}
	}
	
	public UpgradeCardAnimView upgradeCardAnimView
	{
		get { return ViewComponent as UpgradeCardAnimView; }
	}
	
	public void onClose(GameObject obj)
	{
		// After popping and stopping the sound, sends "fte_upgrade_anim_close" as the body of
		// "fte_command_msg" so listeners learn the animation closed.
		Pop(true);
		SoundHelper.StopSFX("SFX/EvolveAnim");
		SendNotification("fte_command_msg", "fte_upgrade_anim_close");
	}
}
