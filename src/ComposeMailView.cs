/*
 * The compose form. SetHeader fills in the recipient and subject from a mail, or clears them for a
 * new one. Update calls CheckParams each frame, so send is enabled only while the recipient is
 * neither blank nor the default text. Send and cancel clicks go to actionHandler as "ac_ok" and
 * "ac_cancel".
 */
using PrivetorLab.Core;
using PrivetorUtilities;
using System;
using UnityEngine;

public class ComposeMailView : MonoBehaviour
{
    public IActionHandler actionHandler;

    public UILabel lb_sendTo;

    public UILabel lb_subject;

    public UILabel lb_body;

    public UIImageButton btn_send;
    
    public UISprite sp_send;

    void Update(){
        CheckParams();
    }

    public void SetHeader(MailItemVO header)
    {
        string repStr = DataStr.getString("inbox.reply.subject");
        if (header != null)
        {
            // A received mail is answered to its sender with the reply prefix, a space and the
            // title. A sent mail goes to the same recipient again with a subject of one space.
            Utils.SetLabel(lb_sendTo, (header.isInbox) ? header.senderName : header.sendToName);
            Utils.SetLabel(lb_subject, (header.isInbox) ? repStr + " " + header.title : " ");
        }
        else
        {
            Utils.SetLabel(lb_sendTo, DataStr.getString("inbox.default.to"));
            Utils.SetLabel(lb_subject, string.Empty);
        }
        Utils.SetLabel(lb_body, string.Empty);
    }

    public void OnCancelClick()
    {
        if (actionHandler != null) actionHandler.handleAction("ac_cancel", null, this);
    }

    public void OnSendClick()
    {
        // A subject of only spaces, such as the single space from SetHeader, is replaced by the
        // no-subject text before sending.
        if (string.IsNullOrEmpty(lb_subject.text.Trim()) == true)
        {
            lb_subject.text = DataStr.getString("inbox.message.nosubject");
        }

        if (actionHandler != null) actionHandler.handleAction("ac_ok", null, this);
    }

    public void OnSubmit()
    {
    }

    public bool CheckParams(){
        // The default recipient text counts as empty, just like a blank label.
        bool isEmpty = (string.Equals(lb_sendTo.text,DataStr.getString("inbox.default.to")) || string.IsNullOrEmpty(lb_sendTo.text.Trim()));
        btn_send.isEnabled= !isEmpty;
        return !isEmpty;
    }
    
    public bool DoCheck()
    {
        return true;
    } 
    
    public string SendTo {
        get {
            return lb_sendTo.text;
        }
    }

    public string Subject {
        get {
            return lb_subject.text;
        }
    }

    public string Body {
        get {
            return lb_body.text;
        }
    }
}
