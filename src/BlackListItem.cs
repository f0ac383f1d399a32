/*
 * Shows one blocked user: name, a time made from a unix timestamp, and a small leader card.
 * Clicking unblock finds the enclosing InboxPanelView and sends "ac_mail_unblock_one" with this
 * row's data to that view's action handler. InboxPanelMediator turns this into an unblock request
 * for that one uid.
 */
using PrivetorLab.Core;
using PrivetorUtilities;
using UnityEngine;

public class BlackListItem : MonoBehaviour
{
    public BlackListItemVO data;
    public IActionHandler actionHandler;
    public ItemChecker mChecker;

    public UILabel lb_timestamp;

    public UILabel lb_userName;

    public Card leaderCard;

    public UISprite bg;

    public void SetContent(BlackListItemVO vo)
    {
        data = vo;
        Utils.SetLabel(lb_userName, vo.name);
        Utils.SetLabel(lb_timestamp, Utils.UnixTimeToString(vo.timestamp));
        leaderCard.setSmallCardId(vo.leader, true);
    }
    
    public bool IsChecked {
        get {
            // False when no checker is attached.
            return mChecker != null && mChecker.IsChecked;
        }
    }
    
    public void OnUnblockClick()
    {
        InboxPanelView panelView = NGUITools.FindInParents<InboxPanelView>(gameObject);
        // Nothing happens if the row is not under an InboxPanelView.
        if (panelView != null)
        {
            panelView.actionHandler.handleAction("ac_mail_unblock_one", data, this);
        }
    }
    
}
