/// <summary>
/// Holds one mail row, a MailItemVO, in its single field mail.
/// </summary>
public class AttachMentItemVO
{
	public MailItemVO mail;
}
