/// <summary>
/// An item: its id, the player's count, name, description and cost ("type:amount").
/// </summary>
public class ItemVO
{
	public int itemId;
	public int itemCount;
	public string itemName;
	public string itemDesc;
	public string normalCost;

	/// <summary>
	/// Fills a name or description the server left empty from the string table.
	/// </summary>
	public void FixData()
	{
		if (string.IsNullOrEmpty(itemName))
		{
			itemName = DataStr.getString("item.name." + itemId);
		}
		if (string.IsNullOrEmpty(itemDesc))
		{
			itemDesc = DataStr.getString("item.desc." + itemId);
		}
	}

	/// <summary>
	/// The cost of count items, "resource amount"; empty for none or an item without a cost.
	/// </summary>
	public string CostText(int count)
	{
		string[] cost = (normalCost ?? string.Empty).Split(':');
		return count <= 0 || cost.Length < 2 ? string.Empty : cost[0] + " " + int.Parse(cost[1]) * count;
	}
}
