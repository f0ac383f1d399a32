/// <summary>
/// The boss battle screen: the playback of a fight of the own army (host) against a boss (guest).
/// </summary>
public class BossFightingPanelView : BaseFighting
{
	public ArmyForce armyForce;
	public BossForce bossForce;

	public override void Awake()
	{
		host = armyForce;
		guest = bossForce;
		base.Awake();
	}
}
