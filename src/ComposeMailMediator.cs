/*
 * Runs the mail compose form. On "module_compose_mail" it pushes the module and fills the header
 * from the MailItemVO body. The view's send action passes the recipient, subject and body label
 * texts to InboxProxy.SendMail. Both "response_send_mail" and cancel pop the module. The
 * constructor makes this mediator the view's action handler, which is how the view's clicks reach
 * handleAction.
 */
using System.Collections;
using System.Collections.Generic;
using PrivetorLab.Core;
using PureMVC.Interfaces;

public class ComposeMailMediator : GameModuleMediator
{
    public const string NAME = "ComposeMailMediator";
    
    public ComposeMailMediator(ComposeMailView view):base(NAME, view)
    {
        innerView.actionHandler=this;
    }
    
    public override string GetModuleName() {
        return "module_compose_mail";
    }
    
    public override void OnRegister()
    {
        base.OnRegister();
    }
    
    public override IList<string> ListNotificationInterests()
    {
        // Adds to the base list, so the base class keeps its own notifications.
        IList<string> result = base.ListNotificationInterests();
        result.Add("module_compose_mail");
        result.Add("response_send_mail");
        return result;
    }
	
    public override void OnModuleSwitchedIn()
    {
    }
    
    public override void OnModuleSwitchedOut()
    {
    }
    
    public override void HandleNotification(INotification notification)
    {
        base.HandleNotification(notification);
        switch (notification.Name)
        {
            case "module_compose_mail":
            // the new mail form
                Push(false, true);
                // Body may be null for a blank mail; SetHeader then clears the subject and puts
                // the default text in the recipient label.
                innerView.SetHeader(notification.Body as MailItemVO);
            break;
            case "response_send_mail":
                Pop(true);
            break;
        }
    }
    
    /// <summary>
    /// The view component cast on each access. It is null if the component is not a
    /// ComposeMailView.
    /// </summary>
    private ComposeMailView innerView {
        get {
            return ViewComponent as ComposeMailView;
        }
    }
    
    /// <summary>
    /// deal actions from view
    /// </summary>
    public override void handleAction(string action,object data,object sender)
    {
        // Reads the labels at the moment of the click. By then OnSendClick has already filled in a
        // blank subject.
        if(action=="ac_ok"){
            (Facade.RetrieveProxy("InboxProxy") as InboxProxy).SendMail(innerView.SendTo, innerView.Subject, innerView.Body);
        }
        else if(action=="ac_cancel")
        {
            Pop(true);
        }
    }
}
