/// <summary>
/// The target card chosen for an offer; a null card clears it.
/// </summary>
public class TargetGachaMarkedVO
{
	public string gachaId;
	public DeckItemVO targetCardVO;
}
