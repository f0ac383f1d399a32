/*
 * Runs the inbox panel. View actions choose a tab by setting selectedIndex (0 inbox, 1 sent, 2
 * blacklist, 4 notifications, 5 attachments) and ask InboxProxy for its data. Proxy replies arrive
 * as notifications and are applied only if their tab is still selected, so late replies for
 * another tab are dropped. Unread counts for messages, notices and attachments are written to the
 * view and their sum is sent as "command_update_inbox_unread". Delete, block, unblock and
 * user-action replies reload the open tab.
 */
using PrivetorLab.Core;
using PureMVC.Interfaces;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InboxPanelMediator : GameModuleMediator
{
    public const string NAME = "InboxPanelMediator";
    
    /// <summary>
    /// -1 means no tab is selected. "ac_go_home" sets it back to -1.
    /// </summary>
    private int selectedIndex = -1;

    public InboxPanelMediator(InboxPanelView view):base (NAME, view)
    {
        innerView.actionHandler=this;
    }
    
    public override string GetModuleName() {
        return "module_inbox";
    }
    
    public override void OnRegister()
    {
        base.OnRegister();
    }
    
    public override IList<string> ListNotificationInterests()
    {
        IList<string> result = base.ListNotificationInterests();
        result.Add("module_inbox");
        result.Add("response_get_inbox");
        result.Add("response_get_blacklist");
        result.Add("response_get_sentmail");
        result.Add("response_get_notification");
        result.Add("response_get_attachment");
        result.Add("response_all_attachments_received");
        result.Add("response_del_mail");
        result.Add("response_del_notification");
        result.Add("response_block_mail");
        result.Add("response_unblock_mail");
        result.Add("response_user_action");
        return result;
    }
    
    public override void OnModuleSwitchedIn()
    {
        MainContainer.HideSideBar(true, null);
        MainContainer.SetBackground("Bg/bg_deck");
    }
    
    public override void OnModuleSwitchedOut()
    {
    }
    
    void doAttachmentFte()
    {
        // Sends the attachment FTE command only after the story stage is complete.
        bool bfte = FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage);
        if(bfte == true)
            SendNotification("fte_command_msg", "fte_command_frist_attachment");      
    }
    
    public override void HandleNotification(INotification notification)
    {
        base.HandleNotification(notification);

        switch (notification.Name)
        {
            case "response_get_attachment":
                // A reply for attachments is dropped if another tab was chosen since the request.
                if(selectedIndex == 5)
                {
                    innerProxy.Init();
                    AttachmentsVO attachments = notification.Body as AttachmentsVO;
                    MainContainer._instance.StartCoroutine(innerView.UpdateAttachment(attachments));

                    innerView.unreadAttachment = innerProxy.unreadAttachment;
                    innerView.UpdateUnreadAttachment();
                    int msgNum = attachments.NewMsgNum;
                    innerView.unreadMessage = msgNum;
                    innerView.UpdateUnreadMessage();
                    int notifNum = attachments.NewNotifNum;
                    innerView.unreadNotices = notifNum;
                    innerView.UpdateUnreadNotices();

                    // For example, 3 new messages, 2 new notices and 1 unread attachment give 6.
                    int unread = msgNum+notifNum+innerView.unreadAttachment;
                    SendNotification("command_update_inbox_unread", unread);
                    
                    doAttachmentFte();
                }
            break;
            
            case "response_get_notification":
                if(selectedIndex == 4)
                {
                    innerProxy.Init();
                    GetNotificatonVO notices = notification.Body as GetNotificatonVO;
                    MainContainer._instance.StartCoroutine(innerView.UpdateNotification(notices));
                    innerView.unreadNotices = innerProxy.unreadNotices;
                    innerView.UpdateUnreadNotices();
                    // The fresh notice count is added to the message and attachment counts kept
                    // from earlier replies.
                    int unread = innerView.unreadMessage+innerView.unreadNotices+innerView.unreadAttachment;
                    SendNotification("command_update_inbox_unread", unread);
                  
                }
            break;
            
            case "module_inbox":

                // Opening the panel shows the attachment tab first and then pushes the module.
                innerProxy.Init();
                innerProxy.GetBlackList();

                innerView.OnAttachmentClick();
                Push(false, true);
            break;

            case "response_get_inbox":
                if (selectedIndex == 0)
                {
                    GetInboxVO data = notification.Body as GetInboxVO;
                    int unread = 0;
                    // Only received mail with status 0 counts as unread. Sent entries in the list
                    // are skipped.
                    foreach (var tMailVO in data.mails) {
                        if (tMailVO.isInbox && tMailVO.status == 0) {
                            unread ++ ;
                        }
                    }
                    innerView.unreadMessage = unread;
                    MainContainer._instance.StartCoroutine(innerView.UpdateInbox(data));
                    innerView.UpdateUnreadMessage();
                    innerView.unreadNotices = data.newNotice;
                    innerView.UpdateUnreadNotices();
                    unread = unread + data.newNotice;
                    innerView.unreadAttachment = data.newAttachment;
                    innerView.UpdateUnreadAttachment();
                    unread = unread + data.newAttachment;
                    SendNotification("command_update_inbox_unread", unread);
                }
            break;
            
            case "response_get_sentmail":
                if (selectedIndex == 1) {
                    // Sent mail is shown with the same UpdateInbox as the inbox, but the unread
                    // counts are left alone.
                    MainContainer._instance.StartCoroutine(innerView.UpdateInbox(notification.Body as GetInboxVO));
                }
            break;
            
            case "response_get_blacklist":
                if (selectedIndex == 2)
                {
                    innerView.UpdateBlackList(notification.Body as GetBlackListVO);

                }
            break;
            
            case "response_all_attachments_received":
                innerView.OnAllAttachmentsReceivedReply();
            break;

            // The open tab is reloaded as its tab button does, so the changed list shows.
            case "response_del_mail":
            case "response_del_notification":
            case "response_block_mail":
            case "response_unblock_mail":
            case "response_user_action":
                // The attachment tab (5) is not reloaded by these replies.
                if (selectedIndex == 0) innerView.OnInboxClick();
                else if (selectedIndex == 1) innerView.OnSentClick();
                else if (selectedIndex == 2) innerView.OnBlacklistClick();
                else if (selectedIndex == 4) innerView.OnNotificationsClick();
            break;
            
        }
    }
    
    public InboxPanelView innerView {
        get {
            return ViewComponent as InboxPanelView;
        }
    }
    
    /// <summary>
    /// deal actions from view
    /// </summary>
    public override void handleAction(string action,object data,object sender)
    {
        switch(action){
// send
                
            case "ac_mail_compose":
                SendNotification("module_compose_mail");
                break;
            
// get data                
            
            case "ac_mail_get_inbox":
                selectedIndex = 0;
                innerProxy.GetInbox();
                break;
            
            case "ac_mail_get_sent":
                selectedIndex = 1;
                innerProxy.GetSentMail();
            break;
            
            case "ac_mail_get_blacklist":
                selectedIndex = 2;
                innerProxy.GetBlackList();
            break;
            
// read content
            
            case "ac_mail_read_mail":
                SendNotification("module_read_mail", data);
                break;
            
            case "ac_notification_read":
                // Opens the reading module, then fetches notifications again with this notice's
                // nid. selectedIndex is not changed.
                SendNotification("moduld_read_notification", data);
                NotificationItemVO notice = data as NotificationItemVO;
                innerProxy.GetNotifications(notice.nid);
                break;
            
                
            case "ac_mail_read_attachment":
                SendNotification("module_read_attachment", data);
                MailItemVO mail = data as MailItemVO;
                // An attachment is fetched by its mail id together with its month.
                innerProxy.GetAttach(mail.mailId,mail.month);
            break;
                
// block/unblock
            
            case "ac_mail_block":
                innerProxy.Block(innerView.GetSelectedSenders());
                break;
                
            case "ac_mail_unblock_one":
                BlackListItemVO blackListItem = data as BlackListItemVO;
                var temList = new List<int>();
                // UnBlock takes a list, so the single uid is wrapped in one.
                temList.Add(blackListItem.uid);
                innerProxy.UnBlock(temList);
                break;
                
            case "ac_mail_unblock":
                innerProxy.UnBlock(innerView.GetUnblockList());
                break;
            
            case "ac_mail_delete":
                // Deleting works only on the inbox (0) or sent (1) tab. The flag is true for the
                // inbox.
                if(selectedIndex <= 1)
                    innerProxy.DelMail(innerView.GetSelectedMailIds(), selectedIndex==0);
            break;
                
            case "ac_notice_delete":
                if(selectedIndex == 4)
                    innerProxy.DelNotice(innerView.GetSelectedMailIds());
            break;
                
            case "ac_go_home":
                ApplicationFacade.Instance.SendNotification("menu_option_go_home");
                // Clearing the tab makes any reply that is still on its way get dropped.
                selectedIndex = -1;
            break;
            
            case "ac_notification_get_inbox":
                selectedIndex = 4;
                // Passes 0 where the read path passes a notice nid.
                innerProxy.GetNotifications(0);
            break;
            
            case "ac_attachment_get_inbox":
                selectedIndex = 5;
                innerProxy.GetAttachMent();
            break;
        }
    }
    
    InboxProxy innerProxy{
        get{
            // The proxy is looked up on each access.
            return Facade.RetrieveProxy("InboxProxy") as InboxProxy;
        }
    }
}
