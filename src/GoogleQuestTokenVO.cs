/// <summary>
/// A BaseVO that adds one token string to the base fields.
/// </summary>
public class GoogleQuestTokenVO : BaseVO
{
	public string token;
}
