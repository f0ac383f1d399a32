using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// Shows the evolve result ("module_evolve_result" with the leader, the sacrifice and the new card)
/// over the evolve screen; a tap pops it.
/// </summary>
public class EvolveResultMediator : ModuleMediator
{
	public new const string NAME = "EvolveResultMediator";

	public EvolveResultMediator(EvolveResultView view) : base(NAME, view)
	{
		view.onClickHandler = delegate { Pop(true); };
	}

	public override string GetModuleName()
	{
		return "module_evolve_result";
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = base.ListNotificationInterests();
		list.Add("module_evolve_result");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);
		if (notification.Name == "module_evolve_result")
		{
			(ViewComponent as EvolveResultView).SetContent(notification.Body as List<DeckItemVO>);
			Push(false, true);
		}
	}
}
