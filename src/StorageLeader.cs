/// <summary>
/// The leader's slot: one card, with the leader's stats shown in info.
/// </summary>
public class StorageLeader : StorageTable
{
	public AniHeroInfo info;

	/// <summary>
	/// False when the slot already holds a card.
	/// </summary>
	public bool AddCard(DeckItemVO vo)
	{
		StorageItem slot = GetEmptySlot();
		if (slot == null)
		{
			return false;
		}
		slot.DragIn(vo);
		return true;
	}

	public void Preview(DeckItemVO vo)
	{
		info.Preview(vo);
	}
}
