/// <summary>
/// The sign-in reply: the session and the player (BaseVO.playerInfo).
/// </summary>
public class UserVO : BaseVO
{
	public string sessionId;
	public string naid;
}
