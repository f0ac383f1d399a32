/// <summary>
/// The player's count of one item.
/// </summary>
public class UserItem
{
	public int itemId;
	public int itemCount;
}
