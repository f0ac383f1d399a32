/// <summary>
/// Asks the buy prompt for count of item itemId.
/// </summary>
public class BuyMultiItemMessageVO
{
	public int itemId;
	public int count;

	public BuyMultiItemMessageVO(int itemId, int count)
	{
		this.itemId = itemId;
		this.count = count;
	}
}
