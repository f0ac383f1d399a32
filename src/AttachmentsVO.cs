/// <summary>
/// Reply listing the attachments, with the counts of new messages and notices.
/// </summary>
public class AttachmentsVO : BaseVO
{
	public AttachmentData[] Attachments;
	public int NewMsgNum;
	public int NewNotifNum;
}
