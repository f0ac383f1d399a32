using System.Collections.Generic;

/// <summary>
/// Reply of ItemService.useItemEx: the goods that using the item added.
/// </summary>
public class ItemUsedResponseVO : BaseVO
{
	public List<CommonGoodsVO> added;
}
