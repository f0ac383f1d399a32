/*
 * Drives the inbox badge: a count capped at "9+", its background and an animation, all shown only
 * for a positive count. SetContent hides the whole badge until the story stage completes. Init
 * applies only its first call, and a negative newMail leaves the badge unchanged.
 */
using UnityEngine;

/// <summary>
/// control the inbox button in hall bar 
/// </summary>
public class InboxTip : MonoBehaviour
{
	public UITweener ani_inbox;
	public UIImageButton btn_inbox;
	public UILabel lb_num;
	public UISprite sp_num_bg;
	
	private bool bInited=false;
	public void SetContent(PlayerInfo pInfo)
	{
		if(FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage))
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
			return;
		}
		int newMail = pInfo.newMail;
		if (newMail < 0){
			return;
		}            
		updateNumber(newMail);		
	}

	public void Init(int unread)
	{
		if(bInited==false)
		{
			bInited=true;
			updateNumber(unread);
		}
	}
	
	public void updateNumber(int unread)
	{
		PrivetorUtilities.Utils.SetLabel(lb_num, unread < 10 ? unread.ToString() : "9+");
		bool showTip = unread > 0;
		
		lb_num.gameObject.SetActive(showTip);
		sp_num_bg.gameObject.SetActive(showTip);		
		ani_inbox.enabled = showTip;
	}
}
