using System;
using PureMVC.Interfaces;
using UnityEngine;

/// <summary>
/// Eventhandler for inbox button on the MainHallBar.
/// </summary>
public class InboxButtonResponsor : MonoBehaviour
{
	public static event EventHandler<EventArgs> InboxClickHandler;
	public InboxTip TipsView;

	// Use this for initialization
	void Start ()
	{
		// Registers a mediator for this button with the PureMVC facade; the mediator is built
		// around this instance.
		PureMVC.Patterns.Facade.Instance.RegisterMediator(new InboxButtonMediator(this));

		//check the number of unread message/notice
		InboxProxy nInboxProxy=PureMVC.Patterns.Facade.Instance.RetrieveProxy("InboxProxy") as InboxProxy;
		// Unread messages, notices and attachments share one badge count, so the badge shows their sum.
		int UnreadCnt= nInboxProxy.unreadMessage+nInboxProxy.unreadNotices+nInboxProxy.unreadAttachment;
		TipsView.Init(UnreadCnt);
	}

	void OnInboxButtonClick()
	{
		SoundHelper.PlaySFX("UI/Button/Tap", SoundCategory.UI);
		// Throws NullReferenceException when no listener has subscribed to the static event.
		InboxClickHandler(this, new EventArgs());
	}
}
