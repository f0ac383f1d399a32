/// <summary>
/// Reply of ItemService.getPrivateInventoryEx and PackService.getCardVault.
/// </summary>
public class InventoryVO : BaseVO
{
}
