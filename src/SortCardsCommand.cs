using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SortCardsCommand : SimpleCommand
{
	public SortCardsCommand()
	{
	}

	public override void Execute(INotification notification)
	{
		// Toggles every active SortSelector under MainContainer; inactive ones are left out by
		// default.
		SortSelector[] sortSelectorArray = MainContainer._instance.GetComponentsInChildren<SortSelector>();
		for (int i = 0; i < sortSelectorArray.Length; i++)
		{
			SortSelector sortSelector = sortSelectorArray[i];
			sortSelector.Toggle();
		}
	}
}
