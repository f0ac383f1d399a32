using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// A battle screen on the module stack, named after its module: "module_boss_fighting" plays the
/// fight of a boss battle reply (PVEInfoVO), "module_pvp_fighting" that of an arena battle reply
/// (PVPInfoVO); when the result page closes, the screen pops.
/// </summary>
public class FightingPanelMediator : ModuleMediator
{
	private readonly string module;

	public FightingPanelMediator(string module, BaseFighting view) : base(module, view)
	{
		this.module = module;
		view.pkEndHandler += delegate { Pop(true); };
	}

	public override string GetModuleName()
	{
		return module;
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = base.ListNotificationInterests();
		list.Add(module);
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);
		if (notification.Name != module)
		{
			return;
		}
		PVEInfoVO pve = notification.Body as PVEInfoVO;
		PVPInfoVO pvp = notification.Body as PVPInfoVO;
		BattleInfoVO battle = pve != null ? pve.battle : (pvp != null ? pvp.battle : null);
		// A refused battle (not enough BP or gold) brings no record, and nothing is played.
		if (battle == null)
		{
			return;
		}
		if (!isActive)
		{
			Push(false, true);
		}
		BaseFighting view = ViewComponent as BaseFighting;
		view.SetBattleData(battle);
		view.Play();
	}
}
