/// <summary>
/// A button a notice offers: name is its label key, param is handed back to the server when tapped.
/// </summary>
public class ActionsVO
{
	public string name;
	public string param;
}
