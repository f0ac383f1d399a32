/*
 * Pops back out of the upgrade screens. It sends popModuleStackIgnore with showNext true and the
 * three upgrade module names as the ignore list.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class UpgradeBackCommand : SimpleCommand
{
	public UpgradeBackCommand()
	{
	}

	public override void Execute(INotification notification)
	{
        ModulePopVO modulePopVO = new ModulePopVO
		{
			showNext = true
		};
		modulePopVO.ignores.Add("module_evolve_sell_card");
		modulePopVO.ignores.Add("module_card_enhance");
		modulePopVO.ignores.Add("module_evolve_evolve");
		// PopModuleIgnoreCommand picks this up and passes the list to ModuleStackProxy.PopModule.
		SendNotification("popModuleStackIgnore", modulePopVO);
	}
}
