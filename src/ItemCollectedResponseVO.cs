using System.Collections.Generic;

/// <summary>
/// Reply of PackService.collectCardtoDeck: the goods moved into the player's own inventory.
/// </summary>
public class ItemCollectedResponseVO : BaseVO
{
	public List<CommonGoodsVO> added;
}
