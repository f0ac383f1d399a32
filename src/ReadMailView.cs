using PrivetorLab.Core;
using PrivetorUtilities;
using UnityEngine;

/// <summary>
/// Shows one mail or one notice: its header, its text and the buttons that apply to it (reply,
/// delete, block or unblock for a mail; delete and the notice's own actions for a notice). Each
/// button goes to actionHandler.
/// </summary>
public class ReadMailView : MonoBehaviour
{
	public IActionHandler actionHandler;
	public MailHeader comp_header;
	public UILabel lb_body;
	public UIDraggablePanel dragPanel;
	public GameObject btn_reply;
	public GameObject btn_block;
	public GameObject btn_unblock;
	public GameObject[] btn_actions;

	private MailItemVO mail;
	private NotificationItemVO notice;

	public void SetHeader(MailItemVO head)
	{
		mail = head;
		notice = null;
		comp_header.SetContent(head);
		SetBody(string.Empty);
		btn_reply.SetActive(true);
		ShowActions(null);
	}

	public void SetBody(string body)
	{
		Utils.SetLabel(lb_body, body);
		dragPanel.ResetPosition();
	}

	/// <summary>
	/// A public mail (type 1) can be neither blocked nor unblocked.
	/// </summary>
	public void SetBlockState(bool blocked)
	{
		btn_block.SetActive(!blocked && mail.type != 1);
		btn_unblock.SetActive(blocked && mail.type != 1);
	}

	public void SetNotificationBody(NotificationItemVO vo)
	{
		notice = vo;
		mail = null;
		comp_header.SetNotificationItems(vo);
		SetBody(DataStr.getString(vo.subject, vo.actors));
		btn_reply.SetActive(false);
		btn_block.SetActive(false);
		btn_unblock.SetActive(false);
		ShowActions(vo.actions);
	}

	private void ShowActions(ActionsVO[] actions)
	{
		for (int i = 0; i < btn_actions.Length; i++)
		{
			bool show = actions != null && i < actions.Length;
			btn_actions[i].SetActive(show);
			if (show)
			{
				Utils.SetLabel(btn_actions[i].GetComponentInChildren<UILabel>(), DataStr.getString(actions[i].name));
			}
		}
	}

	private void Send(string action, object data)
	{
		if (actionHandler != null)
		{
			actionHandler.handleAction(action, data, this);
		}
	}

	public void OnCloseClick()
	{
		Send("ac_close", null);
	}

	public void OnDeleteClick()
	{
		if (notice != null)
		{
			Send("ac_notice_delete", notice.nid);
		}
		else
		{
			Send("ac_mail_delete", mail);
		}
	}

	public void OnReplyClick()
	{
		Send("ac_mail_reply", mail);
	}

	public void OnBlockClick()
	{
		Send("ac_mail_block", mail);
	}

	public void OnUnblockClick()
	{
		Send("ac_mail_unblock", mail);
	}

	public void OnAction0Click()
	{
		Send("ac_user_action_0", notice.actions[0]);
	}

	public void OnAction1Click()
	{
		Send("ac_user_action_1", notice.actions[1]);
	}

	public void OnAction2Click()
	{
		Send("ac_user_action_2", notice.actions[2]);
	}
}
