using System.Collections.Generic;

/// <summary>
/// Reply listing the inbox or the sent box, with the counts of new notices and attachments.
/// </summary>
public class GetInboxVO : BaseVO
{
	public List<MailItemVO> mails;
	public int newNotice;
	public int newAttachment;
}
