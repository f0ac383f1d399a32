/*
 * Sets up the footer buttons for each tab. Each Raise method picks which of delete, block and
 * unblock are shown. RaiseUp and RaiseUpDisableBlock replay the slide tween from its start and set
 * whether block can be used. GoDown plays the tween backward. The inbox, sent and blacklist
 * set-ups also slide down, while RaiseNotice leaves the position as it is.
 */
using UnityEngine;

public class InboxFooter : MonoBehaviour
{
    public UIImageButton btn_delete;
    
    public UIImageButton btn_block;

    public UIImageButton btn_unblock;
    
    public TweenPosition aniPos;

    public void RaiseInbox()
    {
        btn_delete.gameObject.SetActive(true);
        btn_block.gameObject.SetActive(true);
        btn_unblock.gameObject.SetActive(false);
        
        GoDown();
    }
    
    public void RaiseNotice()
    {
        btn_delete.gameObject.SetActive(true);
        btn_block.gameObject.SetActive(false);
        btn_unblock.gameObject.SetActive(false);
    }
    
    public void RaiseSent()
    {
        // Sent mail uses the same buttons as the inbox.
        RaiseInbox();
    }
    
    public void RaiseBlackList()
    {
        btn_delete.gameObject.SetActive(false);
        btn_block.gameObject.SetActive(false);
        btn_unblock.gameObject.SetActive(true);
        
        GoDown();
    }
    
    public void RaiseUp()
    {
        // Resetting first makes the slide start over even if the footer is already up or moving.
        aniPos.ResetToBegin();
        aniPos.Play(true);
        
        btn_block.isEnabled = true;
    }
    
    public void RaiseUpDisableBlock()
    {
        aniPos.ResetToBegin();
        aniPos.Play(true);
        
        btn_block.isEnabled = false;
    }
    
    public void GoDown()
    {
        aniPos.Play(false);
    }
}
