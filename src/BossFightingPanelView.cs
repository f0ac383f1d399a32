/// <summary>
/// The boss battle screen: the playback of a fight of the own army (host, an ArmyForce) against a
/// boss (guest, a BossForce).
/// </summary>
public class BossFightingPanelView : BaseFighting
{
}
