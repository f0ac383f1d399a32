public enum ELogicCode
{
	DEFAULT,

	// error code from py, start from 100001
	CITY_EVENT_END_ERROR = 100001,
	/// <summary>
	/// Follows the 100001 start, so this value is 100002.
	/// </summary>
	CITY_EVENT_HIDE_ERROR
}
