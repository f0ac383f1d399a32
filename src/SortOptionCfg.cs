/// <summary>
/// One sort option: the DeckItemVO field to sort by (prop) and its direction.
/// </summary>
[System.Serializable]
public class SortOptionCfg
{
	public string prop;
	public bool isDesc = true;
}
