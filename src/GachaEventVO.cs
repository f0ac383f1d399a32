/// <summary>
/// One recent draw: who drew which card, and when (Unix seconds).
/// </summary>
public class GachaEventVO
{
	public string name;
	public int cardId;
	public long time;
}
