/// <summary>
/// Attachment mails listed as mail rows.
/// </summary>
public class AttachMentVO
{
	public MailItemVO[] mails;
}
