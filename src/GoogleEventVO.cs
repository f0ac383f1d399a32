/// <summary>
/// A Google quest event that came with a reply (never sent back to the server).
/// </summary>
public class GoogleEventVO
{
}
