/// <summary>
/// Reply of ItemService.getItems and getItemConfig: the items listed.
/// </summary>
public class ItemsVO : BaseVO
{
	public ItemVO[] items;
}
