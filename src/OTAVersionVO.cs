/// <summary>
/// The version of one over-the-air resource (id and type), and whether it is needed at start.
/// </summary>
public class OTAVersionVO
{
	public string id;
	public string type;
	public int version;
	public int isInitial;
}
