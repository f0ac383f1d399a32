/// <summary>
/// One way to pay for a summon: costType is "gems", "friendpoint" or "item:&lt;itemId&gt;".
/// </summary>
public class GachaCostVO
{
	public string costType;
	public string costCount;
}
