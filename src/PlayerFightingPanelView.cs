/// <summary>
/// The arena battle screen: the playback of a fight of the own army (host, an ArmyForce) against a
/// rival's army (guest, an EnemyForce).
/// </summary>
public class PlayerFightingPanelView : BaseFighting
{
}
