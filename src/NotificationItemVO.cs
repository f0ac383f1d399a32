/// <summary>
/// One system notice: sender and subject are string keys, the subject formatted with actors;
/// status 0 is unread; actions are the buttons the notice offers.
/// </summary>
public class NotificationItemVO
{
	public int nid;
	public int leader;
	public string sender;
	public string[] actors;
	public string subject;
	public long timestamp;
	public int status;
	public ActionsVO[] actions;
}
