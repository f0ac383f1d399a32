/// <summary>
/// Object pool ids; MAXID comes after the last real id, so it equals the count.
/// </summary>
public enum AssetObjectPoolId
{
	DEFAULT,
	MAXID
}
