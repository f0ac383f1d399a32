/// <summary>
/// The arena battle screen: the playback of a fight of the own army (host) against a rival's
/// army (guest).
/// </summary>
public class PlayerFightingPanelView : BaseFighting
{
	public ArmyForce armyForce;
	public EnemyForce enemyForce;

	public override void Awake()
	{
		host = armyForce;
		guest = enemyForce;
		base.Awake();
	}
}
