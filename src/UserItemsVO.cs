using System.Collections.Generic;

/// <summary>
/// Reply of ItemService.buyItem and useItem: the new counts of the items concerned.
/// </summary>
public class UserItemsVO : BaseVO
{
	public List<UserItem> userItems;
}
