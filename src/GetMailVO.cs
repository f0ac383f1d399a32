/// <summary>
/// A BaseVO that adds a single body string to the base fields.
/// </summary>
public class GetMailVO : BaseVO
{
	public string body;
}
