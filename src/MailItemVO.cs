/// <summary>
/// One mail, received (isInbox) or sent; status 0 is unread, type 1 is a public mail that cannot be
/// blocked, and a senderUid and leader of 0 mark a system mail.
/// </summary>
public class MailItemVO
{
	public int mailId;
	public int month;
	public bool isInbox;
	public int status;
	public int type;
	public int senderUid;
	public int sendToUid;
	public string senderName;
	public string sendToName;
	public string title;
	public string body;
	public int leader;
	public long sendTimestamp;
}
