/// <summary>
/// Chat room kinds; only REALM, with value zero, is defined.
/// </summary>
public enum ChatRoomType
{
	REALM = 0
}
