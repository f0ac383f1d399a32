/// <summary>
/// Ordered stages from PRE_INIT to PRE_END, numbered zero through three.
/// </summary>
public enum PRE_STATUS
{
	PRE_INIT,
	PRE_SIGN_OK,
	PRE_GDS_STRING_OK,
	PRE_END
}
