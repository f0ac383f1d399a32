/*
 * Shows a system mail that carries attachments: a header, a body and a grid of reward items.
 * SetHeader must run before SetBody, because it records whether the sender uid is 0, and SetBody
 * later uses that for the body label's encoding. The close and delete buttons only send
 * notifications, which the attachment mediator handles.
 */
using UnityEngine;
using System.Collections.Generic;
using PrivetorLab.Core;

public class ReadAttachMent : MonoBehaviour {

	public MailHeader comp_header;
	public UILabel lb_body;
	public UIImageButton btn_delete;
	private bool supportEncoding;
	private int mType;
	
	public UIDraggablePanel dragPanel;
	public GameObject gg;
	public UITable table;
	public UIGrid grid;
	public EventRewardItem itemPref;
	public List<EventRewardItem> eventRewardItemList = new List<EventRewardItem>();

	public void SetHeader(MailItemVO head) {

		// Forcing isAttachment makes the header show the admin sender and a fixed subject instead
		// of the mail's own fields.
		comp_header.isAttachment = true;
		comp_header.SetContent(head);
		supportEncoding = head.senderUid == 0;
		mType = head.type;
	}
	
	/// <summary>
	/// Shows the body and resets the label encoding, the delete button and the scroll position.
	/// </summary>
	public void SetBody(string body) {
		lb_body.supportEncoding = supportEncoding;
		lb_body.text = body;
		btn_delete.gameObject.SetActive(true);
		dragPanel.ResetPosition();
	}

	private void addOneItem(RewardVO e) {
		
		// Items are placed at the origin; grid.Reposition in SetReward arranges them afterward.
		EventRewardItem evt = (EventRewardItem)GameObject.Instantiate(itemPref);
		evt.gameObject.transform.parent = grid.gameObject.transform;
		evt.gameObject.transform.localPosition = new Vector3(0, 0, 0);
		evt.gameObject.transform.localScale = new Vector3(1, 1, 1);
		evt.SetContent(e);
		evt.qnyLabel.alpha = 1;
		eventRewardItemList.Add(evt);
	}

	public void SetReward(GetAttachmentVO vo) {
		
		ClearRewards();
		
		// A reward with extra data adds one item. Otherwise a reward with N card entries adds N
		// items, each built from the same reward.
		if (vo.rewards != null && vo.rewards.Length > 0) {
			foreach (RewardVO e in vo.rewards) {
				if (e != null) {
						if (e.extra != null)
						{
							addOneItem(e);
						}
						else if (e.card != null && e.card.Length > 0)
						{
							foreach (DeckItemVO card in e.card)
							{
								addOneItem(e);
							}
						}
				}
			}
		}
		
		grid.Reposition();
	}

	
	public void SetContent(GetAttachmentVO vo){
		
		SetBody(vo.body);
		SetReward(vo);
	}
	
	public void OnCloseClick() {
		
		ApplicationFacade.Instance.SendNotification("module_close_attachment");
	}

	public void OnDeleteClick() {
		ApplicationFacade.Instance.SendNotification("response_del_attachment");
	}
	
	/// <summary>
	/// Destroys items at once, so the final Reposition lays out a grid without the old children.
	/// </summary>
	public void ClearRewards() {
		
		grid.Reposition();
		
		foreach (EventRewardItem rewardItem in eventRewardItemList){
			if (rewardItem!=null && rewardItem.gameObject != null)
				DestroyImmediate(rewardItem.gameObject);
		}
		
		eventRewardItemList.Clear();
		grid.Reposition();
	}
	
}
