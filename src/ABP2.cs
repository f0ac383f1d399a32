/*
 * Shows the same AP/BP recovery projection, but each stat's slot alternates between the count and
 * the countdown instead of showing both. SetContent takes a snapshot of the server values, and
 * Update projects recovered points every frame. Once a stat has stayed below max for 3 seconds of
 * real time, its countdown replaces the count. This lasts until the countdown reaches its last
 * second, when resetAp or resetBp brings the count back and restarts the 3-second wait. A full
 * stat always shows its count. ShowConfirmation builds the message for tapping a full bar,
 * optionally adding VIP bonus details, and ABP's static methods call it as well.
 */
using System.Linq;
using UnityEngine;

public class ABP2 : MonoBehaviour
{
	public UISlider slider_ap;
	public UISlider slider_bp;
	public UILabel lb_ap;
	public UILabel lb_bp;
	
	public UILabel countdown_ap;
	public UILabel countdown_bp;

	public GameObject countdown_ap_obj;
	public GameObject countdown_bp_obj;
	
	public GameObject objAP;
	public GameObject objBP;
	
	public UIWidget apColor, bpColor;
	
	private int oldAP;
	private int oldBP;
	
	private float apTime_;
	private float bpTime_;
	private float updateTime;
	
	private int apShow_;
	private int bpShow_;

	/// <summary>
	/// Seconds the stat has waited below max since its last reset; only updateTimeShow and the
	/// reset methods write it.
	/// </summary>
	private float showAPTime = 0;  // in seconds
	/// <summary>
	/// Once true, Update swaps the count label for the countdown; only resetAp clears it.
	/// </summary>
	private bool showAPRemainTime = false;

	private float showBPTime = 0;  // in seconds
	private bool showBPRemainTime = false;

	/// <summary>
	/// Both start at -1, so before the first reset the wait is measured from before startup, and
	/// the 3-second limit is already met once realtimeSinceStartup passes 2.
	/// </summary>
	private float beginShowAPTime = -1;  // begin observing whether the player is stagnated at the same AP (in seconds)
	private float beginShowBPTime = -1;  // begin observing whether the player is stagnated at the same BP (in seconds)


	/// <summary>
	/// Same formatting as ABP.ComputeTimeString: hh:mm:ss from an hour up, otherwise mm:ss, with
	/// the VIP recovery color wrap.
	/// </summary>
	public static string ComputeTimeString(int t)
    {
		int h = t / 3600;
        int m = (t % 3600) / 60;
        int s = t % 60;
        string strTime = string.Empty;
        if (h > 0)
        {
        	strTime = string.Format("{0:00}:{1:00}:{2:00}", h ,m, s);
        }
		else if (m > 0)
        {
        	strTime = string.Format("{0:00}:{1:00}", m, s);
        }
		else
        {
        	strTime = string.Format("{0:00}:{1:00}", m, s);
        }
    	
    	if(GDSProxy.Instance.IsVipImproveRecoveryEnabled(PlayerInfoProxy.Instance().data))
    	{
	    	string colorKey = GDSProxy.Instance.GetVipImproveRecoveryEnabledString();
	    	strTime = colorKey + strTime + "[-]"; 
    	}
    	return strTime;
    }
    
    public void SetContent()
    {
        PlayerInfo pInfo = PlayerInfoProxy.GetPlayerInfo();
        if (pInfo == null)
            return;

        apTime_ = pInfo.recoverAP;
        bpTime_ = pInfo.recoverBP;
        updateTime = Time.realtimeSinceStartup;
		SetABP(pInfo.curAP, pInfo.curBP, pInfo.maxAP, pInfo.maxBP);
    }
	
	/// <summary>
	/// Puts both slots back to showing counts and restarts both 3-second waits; SetContent does not
	/// touch these timing fields.
	/// </summary>
	public void reset() 
	{
		this.resetAp();
		this.resetBp();
	}

	private void resetAp() 
	{
		// Hides by alpha rather than SetActive, so both labels stay active and keep receiving text
		// while hidden.
		this.countdown_ap.alpha = 0;
		this.lb_ap.alpha = 1;
		this.showAPTime = 0;
		this.beginShowAPTime = Time.realtimeSinceStartup;
		this.showAPRemainTime = false;
	}

	private void resetBp() 
	{
		this.countdown_bp.alpha = 0;
		this.lb_bp.alpha = 1;
		this.showBPTime = 0;
		this.beginShowBPTime = Time.realtimeSinceStartup;
		this.showBPRemainTime = false;
	}

    /// <summary>
    /// Clamps to the max before rendering, so 65 of 60 shows "60/60" and a full slider.
    /// </summary>
    public void SetABP(int currAP, int currBP, int maxAP, int maxBP)
    {
    	if(currAP > maxAP)
    	{
    		currAP = maxAP;
    	}
    	
    	if(currBP > maxBP)
    	{
    		currBP = maxBP;
    	}
		
    	if(GDSProxy.Instance.IsVipRaiseTotalEnabled(PlayerInfoProxy.Instance().data))
    	{
	    	string colorKey = GDSProxy.Instance.GetVipRaiseTotalEnabledString();
			lb_ap.text = currAP.ToString() + '/' + colorKey + maxAP.ToString() + "[-]";
			lb_bp.text = currBP.ToString() + '/' + colorKey + maxBP.ToString() + "[-]"; 
    	}
    	else
    	{
			lb_ap.text = currAP.ToString() + '/' + maxAP.ToString();
			lb_bp.text = currBP.ToString() + '/' + maxBP.ToString();
    	}

        slider_ap.sliderValue = Mathf.Min((currAP * 1.0f) / maxAP, 1.0f);
        slider_bp.sliderValue = Mathf.Min((currBP * 1.0f) / maxBP, 1.0f);
        if (oldAP != currAP)
        {
            oldAP = currAP;
        }
        if (oldBP != currBP)
        {
            oldBP = currBP;
        }
    }

	/// <summary>
	/// Advances each wait only while its flag is false and the stat is below max. A full stat
	/// freezes the wait at its last value, and nothing here sets a flag back to false.
	/// </summary>
	public void updateTimeShow( PlayerInfo info ) 
	{
		float limitTime = 3f; // 3s
		
		if ( showAPRemainTime == false && info.curAP < info.maxAP) 
		{
			showAPTime = Time.realtimeSinceStartup - beginShowAPTime;
			if ( showAPTime >= limitTime ) 
			{
				showAPRemainTime = true;
			}
		}
		if ( showBPRemainTime == false && info.curBP < info.maxBP) 
		{
			showBPTime = Time.realtimeSinceStartup - beginShowBPTime;
			if ( showBPTime >= limitTime ) 
			{
				showBPRemainTime = true;
			}
		}
	}

    public void Update()
    {
        PlayerInfo pInfo = PlayerInfoProxy.GetPlayerInfo();
        if (pInfo == null)
            return;

		// Runs before the projection, so the below-max test uses the server's current value
		// without locally recovered points.
		this.updateTimeShow( pInfo );
		
        float apTime  = apTime_;
        float bpTime  = bpTime_;
        float rtTime   = Time.realtimeSinceStartup  - updateTime ;
        
        // Same arithmetic as ABP.Update: whole periods since the snapshot, with the remainder
        // subtracted from the snapshot countdown.
        int addAP = (int)rtTime / pInfo.recoverAPSpeed;
        int addBP = (int)rtTime / pInfo.recoverBPSpeed;
        
        apTime  -= Mathf.Repeat(rtTime, pInfo.recoverAPSpeed);
        bpTime  -= Mathf.Repeat(rtTime, pInfo.recoverBPSpeed);
        
        if (apTime > 0)
        {
            if ((int)apTime != apShow_)
            {
                // need update
                apShow_ = (int)apTime;
                countdown_ap.text = ComputeTimeString(apShow_);
            }
            countdown_ap_obj.SetActive(true);
 
        }
        else
        {

			// With no near-max test here, a point is always added and the next countdown shown;
			// SetABP's clamp is what stops the label at max.
			addAP++;
			SetABP(pInfo.curAP + addAP, 
                pInfo.curBP + addBP, 
                pInfo.maxAP, 
                pInfo.maxBP);
			apTime  += pInfo.recoverAPSpeed;
			if ((int)apTime != apShow_ )
			{
                // need update
                apShow_ = (int)apTime;
                countdown_ap.text = ComputeTimeString(apShow_);
            }
            
        }
        
        if (bpTime > 0)
        {
            if ((int)bpTime != bpShow_ )
            {
                // need update
                bpShow_ = (int)bpTime;
                countdown_bp.text = ComputeTimeString(bpShow_);
            }
        }
        else
        {
			addBP++;
			SetABP(pInfo.curAP + addAP, 
                    pInfo.curBP + addBP, 
                    pInfo.maxAP, 
                    pInfo.maxBP);
			bpTime += pInfo.recoverBPSpeed;
			if ((int)bpTime != bpShow_ )
			{
                // need update
                bpShow_ = (int)bpTime;
                countdown_bp.text = ComputeTimeString(bpShow_);
            }
        }

		// The projected count, not the snapshot, decides whether the bar counts as full.
		if ( pInfo.curAP + addAP >= pInfo.maxAP )
		{
			// hide timer, always show quantity
			lb_ap.alpha = 1;
			countdown_ap.alpha = 0;
		}
		else
		{
			// apShow_ reaches 0 in the last second before a point, e.g. 0.6 s left casts to 0.
			// resetAp then brings the count back for the new point, and because it clears the
			// flag, the check below leaves the count showing this frame.
			if ( apShow_ <= 0 && showAPRemainTime == true ) 
			{
				resetAp();
			}
			if ( showAPRemainTime == true ) 
			{
				countdown_ap.alpha = 1;
				lb_ap.alpha = 0;
			}
		}
		
		if ( pInfo.curBP + addBP >= pInfo.maxBP )
		{
			// hide timer, always show quantity
			lb_bp.alpha = 1;
			countdown_bp.alpha = 0;
		}
		else
		{
			if ( bpShow_ <= 0 && showBPRemainTime == true ) 
			{
				resetBp();
			}
			if ( showBPRemainTime == true ) 
			{
				countdown_bp.alpha = 1;
				lb_bp.alpha = 0;
			}
		}
	}

	/// <summary>
	/// Builds a single cancel-button message for a full bar: a localized text for the chosen stat,
	/// plus a VIP bonus line when the feature is on and VIPLV is above 0.
	/// </summary>
	public static void ShowConfirmation(bool bIsAP)
	{
		string content = string.Empty;
		if (bIsAP)
		{
			content = DataStr.getString("chrome.stamina.confirmation");
		}
		else
		{
			content = DataStr.getString("chrome.mana.confirmation");
		}

		if (ApplicationVO.IsFeatureOn(FeaturesController.fVipImproveAB))
		{
			PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
			if (playerInfo != null && playerInfo.VIPLV > 0)
			{
				float increaseRate = 0;
				int maxPoints = 0;
				float speedPercent = 0;
				if (bIsAP)
				{
					// The GDSProxy lookups are indexed by VIPLV - 1, so level 1 reads index 0.
					increaseRate = GDSProxy.Instance.GetIncreasementAPByVIP(playerInfo.VIPLV - 1);
					maxPoints = playerInfo.maxAP;
					speedPercent = GDSProxy.Instance.GetAPRecoverSpeedByVIP(playerInfo.VIPLV - 1)*100f;
				}
				else
				{
					increaseRate = GDSProxy.Instance.GetIncreasementBPByVIP(playerInfo.VIPLV - 1);
					maxPoints = playerInfo.maxBP;
					speedPercent = GDSProxy.Instance.GetBPRecoverSpeedByVIP(playerInfo.VIPLV - 1)*100f;
				}

				string vipAdd = string.Empty;
				// (maxPoints*increaseRate)/(1+increaseRate) is the bonus part of a max that includes it,
				// e.g. max 60 at a rate of 0.2 gives 10; speedPercent is the speed ratio as a percent.
				vipAdd=DataStr.getString("vip.staminaMana.text.tips", playerInfo.VIPLV, (maxPoints * increaseRate) / (1f + increaseRate), speedPercent);

				// Players with VIP time left get one NGUI color tag and those without get another;
				// the bonus line is shown either way.
				if (playerInfo.VIPLeftSecs > 0)
				{
					content += "\n"+ "[F9D001]" + vipAdd;
				}
				else
				{
					content += "\n"+ "[C8C8C8]" + vipAdd;
				}
			}
		}

		ConfirmationVO vo = new ConfirmationVO(content, string.Empty, ConfirmationVO.CANCEL, null, false);
		ApplicationFacade.Instance.SendNotification("showConfirmation", vo);

	}
	
	/// <summary>
	/// Opens the use-item prompt with the four-argument form while AP is below max, otherwise the
	/// full-bar message; the tap sound is skipped only when no player info is loaded.
	/// </summary>
	public void OnClickAP(GameObject obj) 
	{
		PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
		if (playerInfo == null)
		{
			return;
		}
		
		if (playerInfo.curAP < playerInfo.maxAP)
		{
			UseItemConfirmationVO iVo = new UseItemConfirmationVO(string.Empty, UserProperty.AssetType.STAT_AP, 1, true);
			ApplicationFacade.Instance.SendNotification("module_use_item_prompt", iVo);
		}
		else
		{
			ShowConfirmation(true);
		}
		SoundHelper.PlaySFX("UI/Button/Tap", SoundCategory.UI);
	}
	
	public void OnClickBP(GameObject obj) 
	{
		PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
		if (playerInfo == null)
		{
			return;
		}
		if (playerInfo.curBP < playerInfo.maxBP)
		{
			UseItemConfirmationVO iVo = new UseItemConfirmationVO(string.Empty, UserProperty.AssetType.STAT_BP, 1, true);
			ApplicationFacade.Instance.SendNotification("module_use_item_prompt", iVo);
		}
		else
		{
			ShowConfirmation(false);
		}
		SoundHelper.PlaySFX("UI/Button/Tap", SoundCategory.UI);
	}
}
