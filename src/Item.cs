/// <summary>
/// Two plain structs; UserInfo holds an id, a name and one Item.
/// </summary>
public struct Item {
	public int id;
	public string name;
}

public struct UserInfo {
	public int id;
	public string name;
	public Item item;
}
