/*
 * One row in the mail, notice or attachment list. The Set method called last decides the kind of
 * row, and so which action and which data field OnClick sends. Mail and notice rows show the
 * selection checker, while attachment rows hide it.
 */
using PrivetorLab.Core;
using UnityEngine;

public class InboxMsgItem : MonoBehaviour
{
    public MailItemVO data;
    /// <summary>
    /// Holds the VO of an attachment row, apart from data, which mail rows use.
    /// </summary>
    public MailItemVO data2;
    public NotificationItemVO notice_data;
    public IActionHandler actionHandler;

    public MailHeader comp_header;
    public ItemChecker mChecker;
    
    public UISprite bg;

    /// <summary>
    /// Each Set method sets both flags, so at most one is true.
    /// </summary>
    private bool isNoticeItme;
    private bool isAttachmentItem; 
    
    public void SetContent(MailItemVO vo)
    {
        mChecker.gameObject.SetActive(true);
        
        data = vo;
        comp_header.SetContent(vo);
        isNoticeItme = false;
        isAttachmentItem = false;
    }
    
    public void SetNotificationItems(NotificationItemVO vo)
    {
        mChecker.gameObject.SetActive(true);
        
        notice_data = vo;
        comp_header.isNoticeInList = true;
        comp_header.SetNotificationItems(vo);
        isNoticeItme = true;
        isAttachmentItem = false;
    }
    public void SetAttachment(MailItemVO vo)
    {
        mChecker.gameObject.SetActive(false);
        
        data2 = vo;
        comp_header.isAttachmentListItem = true;
        comp_header.isAttachment = true;
        comp_header.SetContent(vo);
        isNoticeItme = false;
        isAttachmentItem = true;
    }
    
    public bool IsChecked {
        get {
            return mChecker !=  null && mChecker.IsChecked;
        }
    }
    
    public void OnClick()
    {
        InboxPanelView panelView = NGUITools.FindInParents<InboxPanelView>(gameObject);
        // Skipped when there is no InboxPanelView above the row or it has no handler.
        if(panelView!=null && panelView.actionHandler != null)
        {
            if(isNoticeItme){
                panelView.actionHandler.handleAction("ac_notification_read",notice_data, this);
            }
            else if(isAttachmentItem)
            {
                panelView.actionHandler.handleAction("ac_mail_read_attachment",data2, this);
            } else {
                panelView.actionHandler.handleAction("ac_mail_read_mail",data, this);
            }
        }
    }
}
