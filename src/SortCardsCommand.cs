using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SortCardsCommand : SimpleCommand
{
	public SortCardsCommand()
	{
	}

	public override void Execute(INotification notification)
	{
		// Toggles every SortSelector under MainContainer, including inactive ones excluded by
		// default.
		SortSelector[] sortSelectorArray = MainContainer._instance.GetComponentsInChildren<SortSelector>();
		for (int i = 0; i < sortSelectorArray.Length; i++)
		{
			SortSelector sortSelector = sortSelectorArray[i];
			sortSelector.Toggle();
		}
	}
}
