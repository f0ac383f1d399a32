/// <summary>
/// The four HTTP request methods a request can use, starting from GET at zero.
/// </summary>
public enum DRequestMethodType
{
	GET,
	PUT,
	POST,
	DELETE
}
