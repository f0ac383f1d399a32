/// <summary>
/// Images the server asks the client to preload.
/// </summary>
public class OTAPreLoadVO
{
}
