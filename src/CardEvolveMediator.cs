using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// The evolve screen's mediator: the deck reply ("evolve_evolve_get_deck_ok") opens the screen,
/// "module_evolve_ac_evolve" sends the evolve and "evolveCardReply" shows its result.
/// </summary>
public class CardEvolveMediator : ModuleMediator
{
	public new const string NAME = "CardEvolveMediator";

	public CardEvolveMediator(CardEvolveView view) : base(NAME, view) { }

	public override string GetModuleName()
	{
		return "module_evolve_evolve";
	}

	public override void OnModuleSwitchedIn()
	{
		innerView.UpdateEvolveToolbarState();
		MainContainer.SetBackground("Bg/bg_deck");
	}

	public override void OnModuleSwitchedOut()
	{
		// CardEvolveView.Update holds this flag while the screen is open.
		CardBrowser.bCouldNotBeShown = false;
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = base.ListNotificationInterests();
		list.Add("evolve_evolve_get_deck_ok");
		list.Add("module_evolve_ac_evolve");
		list.Add("evolveCardReply");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);
		switch (notification.Name)
		{
		case "evolve_evolve_get_deck_ok":
			innerView.Clear();
			Push(false, true);
			innerView.SetContent();
			break;
		case "module_evolve_ac_evolve":
			innerView.SaveContent();
			break;
		case "evolveCardReply":
			innerView.OnEvolveFinishedReply(notification.Body as EvolveResultVO);
			break;
		}
	}

	public CardEvolveView innerView
	{
		get { return ViewComponent as CardEvolveView; }
	}
}
