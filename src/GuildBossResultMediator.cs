/*
 * Runs the guild boss result screen. On module_guild_boss_result it stores the result and decides
 * whether the boss module's ambient sound should continue. It then pushes itself if it is not
 * active and fills the view. View actions close the screen, roll dice, or request the result again
 * by battle id.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;

public class GuildBossResultMediator : GameModuleMediator {
	public const string NAME = "GuildBossResultMediator"; 

	public GuildBossResultView guildBossResultView
	{
		get { return ViewComponent as GuildBossResultView; }
	}
	
	private GuildBossResult resultData;
	private bool refreshCrest = false;
	
	public GuildBossResultMediator(GuildBossResultView view) : base(NAME, view)
	{
		view.actionHandler = this;
	}
	
	public override string GetModuleName()
	{
		return "module_guild_boss_result";
	}
	
	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> notifications = base.ListNotificationInterests();

		notifications.Add("module_guild_boss_result");

		return notifications;
	}

	public override void OnModuleSwitchedIn()
	{
		MainContainer.SetBackground("Bg/bg_deck");
		MainContainer.HideSideBar(true);
		if(refreshCrest && resultData != null)
		{
		}
	}
	
	public override void OnModuleSwitchedOut()
	{
		base.OnModuleSwitchedOut();
		// Set on every switch-out and cleared by the close action.
		refreshCrest = true;
	}
	
	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);

		switch(notification.Name)
		{
		case "module_guild_boss_result":
			GuildBossResult vo = notification.Body as GuildBossResult;
			resultData = vo;
			
			ModuleStackProxy stackProxy = ApplicationFacade.Instance.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
			// This peek runs before Push, so the top module is the one beneath this screen. When
			// that module is the guild boss module, its next switch-out and switch-in keep the
			// raid ambient sound playing.
			GuildBossMediator.bKeepAmbientMusic = stackProxy.PeekModule() == "module_guild_boss";
			
			if(!this.isActive)
			{
				Push(false, true);
			}
			guildBossResultView.SetContent(vo);
			break;
		default:
			
			break;
		}
	}
	
	public override void handleAction ( string action, object data, object sender)
	{
		switch (action)
		{
		case "close":
			Pop(true);
			refreshCrest = false;
			break;
		case "roll":
			GuildBossProxy disProxy = ApplicationFacade.Instance.RetrieveProxy("GuildBossProxy") as GuildBossProxy;			
			// Both roll and reEnter read resultData, so a result notification must have arrived
			// first.
			disProxy.RollDice(resultData.battleId);
			break;
		case "reEnter":
			GuildBossProxy bProxy = ApplicationFacade.Instance.RetrieveProxy("GuildBossProxy") as GuildBossProxy;			
			bProxy.GetResult(resultData.battleId);
			break;
		}
	}
}
