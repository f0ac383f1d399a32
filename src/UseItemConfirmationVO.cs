/// <summary>
/// What the use-item prompt asks: use count of an item (buying what is missing); the callback
/// hears whether the item was used.
/// </summary>
public class UseItemConfirmationVO
{
	public enum UseItemType
	{
		NormalType
	}

	public string text;
	public int itemId;
	public int count;
	public bool canUseDirectly;
	public ConfirmCallback callback;
	public UseItemType type;
	public bool bForceConfirm;
	public string buttonText;
	public bool ignoreHave;

	public UseItemConfirmationVO(string text, int itemId, int count, bool canUseDirectly, ConfirmCallback callback = null, UseItemType type = UseItemType.NormalType)
	{
		this.text = text;
		this.itemId = itemId;
		this.count = count;
		this.canUseDirectly = canUseDirectly;
		this.callback = callback;
		this.type = type;
	}
}
