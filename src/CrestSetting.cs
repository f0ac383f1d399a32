/// <summary>
/// Holds four integer crest choices: style id, base colour, primary colour and emblem.
/// </summary>
public class CrestSetting
{
	public int crestStyleId;
	public int crestBaseColor;
	public int crestPrimaryColor;
	public int crestEmblem;
}
