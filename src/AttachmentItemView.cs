/*
 * Shows one attachment row with its title, duration, receive button and up to six reward icons
 * built from a prefab. The public SetContent stores the AttachmentData and passes its fields to a
 * private overload, which redraws everything and rebuilds the reward icons on each call.
 * SetReceived marks the row and its stored data as claimed. Clicking receive sends
 * "response_del_attachment" with this view as the body.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AttachmentItemView : MonoBehaviour
{
    public UILabel Title;
    
    public UILabel Duration;

    public UITable ItemsRootTable;

    public UIImageButton ReceiveTrigger;

    public UILabel ReceiveLabel;

    public GameObject ItemPrefab;

    public BoxCollider HorizontalDragArea;

    public GameObject HighlightForNew;
    
    /// <summary>
    /// Set only by the public SetContent, so SetReceived must not run before it, since SetReceived
    /// writes into this object.
    /// </summary>
    private AttachmentData SrcData;

    private void Start()
    {
    }
    
    public void SetReceived()
    {
        ReceiveTrigger.isEnabled = false;
        ReceiveLabel.text = DataStr.getString("inbox.attachment.received");
        // Writing to the shared AttachmentData means a later SetContent with the same data keeps
        // the row in its received state.
        SrcData.bReceived = true;
    }
	
    public void SetContent(AttachmentData data)
    {
        SrcData = data;
        // A Status of 0 counts as new and turns on HighlightForNew.
        SetContent(data.ID, data.Month, data.Status==0, data.Rewards, data.Title, data.LifeTime, data.bReceived);
    }
    
    private void SetContent(int id, int month, bool isNew, QuestRewardNewVO[] itemsData, string title, int days, bool bReceived)
    {
        // set titles
        if (title.StartsWith("Test Attachement  !!!")) {
            // Titles with this fixed prefix get one fixed label. Any other title becomes part of a
            // lookup key: for a title "x" the key is "attachment.source.x".
            Title.text = DataStr.getString("attachment.origin.oldData");
        } else {
            Title.text = DataStr.getString("attachment.source." + title);
        }
        // The day count is passed as the format argument of the duration text.
        Duration.text = DataStr.getString("inbox.attachment.duration", days);

        // Receive Button line
        if (bReceived)
        {
            ReceiveTrigger.isEnabled = false;
            ReceiveLabel.text = DataStr.getString("inbox.attachment.received");
        }
        else
        {
            ReceiveTrigger.isEnabled = true;
            ReceiveLabel.text = DataStr.getString("inbox.attachment.receive");
            // onClick is assigned rather than added, so repeated SetContent calls leave a single
            // handler.
            UIEventListener.Get(ReceiveTrigger.gameObject).onClick = OnReceiveClicked;
        }

        // destroy old rewards icons
        ItemsRootTable.hideInactive = false;
        // hideInactive is cleared just above so the table's child list also holds inactive icons,
        // and every old icon is destroyed.
        List<Transform> children = ItemsRootTable.children;
        int childCount = children.Count;
        for (int i=0; i<childCount; i++) {
            // Destroy only takes effect at the end of the frame, so the cached list is emptied by
            // hand below instead of waiting for the table to drop the children.
            UnityEngine.Object.Destroy(children[i].gameObject);
            children[i] = null;
        }
        children.Clear();

        // create new rewards icons
        int len = Mathf.Min(6, itemsData.Length);
        // At most six icons are made. With 9 rewards, only rewards 0 to 5 are shown.
        for (int i = 0; i < len; i++) {
            GameObject go = UnityEngine.Object.Instantiate(ItemPrefab) as GameObject;
            go.transform.parent = ItemsRootTable.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            CommonReward cr = go.GetComponent<CommonReward>();
            cr.SetContentCustomly(itemsData[i], true, false, true);
            cr.SetCollisionActive(false);
        }
        
        // set the highlight for new message
        HighlightForNew.gameObject.SetActive(isNew);
        
        // relayout gems
        ItemsRootTable.repositionNow = true;
    }
    
    public void SetActive(bool bActive)
    {
    }
    
    private void OnReceiveClicked(GameObject obj)
    {
        // notify to inform proxy
        ApplicationFacade.Instance.SendNotification("response_del_attachment", this);
    }
    
    /// <summary>
    /// Null until SetContent has been called.
    /// </summary>
    public AttachmentData Data {
        get {
            return SrcData;
        }
    }
}
