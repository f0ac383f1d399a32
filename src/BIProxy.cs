using PureMVC.Patterns;

/// <summary>
/// Battle analytics: where the current battle was entered from and against whom, recorded with
/// each battle event.
/// </summary>
public class BIProxy : Proxy
{
	public new const string NAME = "BIProxy";

	public string battleSource;
	public string battleRivalType;
	public string battleRivalID;

	public BIProxy() : base(NAME)
	{
	}

	public void recordBattleRetreatEvent()
	{
		RecordBattleEvent("battle_retreat");
	}

	public void recordBattleSkipEvent()
	{
		RecordBattleEvent("battle_skip");
	}

	private void RecordBattleEvent(string eventName)
	{
		HDebug.Log("BI " + eventName + " source=" + battleSource + " rivalType=" + battleRivalType + " rivalId=" + battleRivalID);
	}
}
