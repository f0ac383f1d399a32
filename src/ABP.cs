/*
 * Displays the player's AP and BP as "current/max" labels, fill sliders and per-point countdowns,
 * and offers an item prompt when a bar is tapped. SetContent takes a snapshot of the server values
 * and a real-time stamp. Update then works out every frame how many points have recovered since
 * that stamp and pushes them through SetABP, so nothing is shown correctly until SetContent has
 * run. The static TryToUse methods check whether the stat is already full, then either post a
 * use-item notification or show a full-stat message. The click handlers wired in Awake call them
 * with default options.
 */
using System.Linq;
using UnityEngine;

public class ABP : MonoBehaviour {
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
    
    /// <summary>
    /// Seconds to the next AP and BP point as reported when SetContent last ran; Update never
    /// changes these, it derives the live countdown from them and updateTime.
    /// </summary>
    private float apTime_;
    private float bpTime_;
    /// <summary>
    /// Time.realtimeSinceStartup at the snapshot; real time keeps counting while Time.timeScale is
    /// changed or zero.
    /// </summary>
    private float updateTime;
    
    /// <summary>
    /// Last whole-second countdown written to each label, so the label text is rebuilt only when
    /// the shown second changes.
    /// </summary>
    private int apShow_;
    private int bpShow_;
    
    void Awake() {
	    // Either button may be left unassigned; assigning onClick replaces any handler already on
	    // that listener.
	    if ( objAP != null )
	    {
		    UIEventListener.Get( objAP ).onClick = OnClickAP;
	    }
	    if ( objBP != null )
	    {
		    UIEventListener.Get( objBP ).onClick = OnClickBP;
	    }
    }
    
	void OnEnable () {
	}
	
	private void Start()
	{
	}
    
    /// <summary>
    /// Splits t seconds into hours, minutes and seconds: 3725 gives "01:02:05", 125 gives "02:05",
    /// and 45 gives "00:45", because under an hour both remaining branches use mm:ss.
    /// </summary>
    public static string ComputeTimeString(int t) {
        int h = t / 3600;
        int m = (t % 3600) / 60;
        int s = t % 60;
        string strTime = string.Empty;
        if (h > 0) {
        	strTime = string.Format("{0:00}:{1:00}:{2:00}", h ,m, s);
        } else if (m > 0) {
        	strTime = string.Format("{0:00}:{1:00}", m, s);
        } else {
        	strTime = string.Format("{0:00}:{1:00}", m, s);
        }
    	
    	// With the VIP recovery bonus active, the whole time is wrapped in the color string from
    	// GDSProxy and closed with NGUI's "[-]" tag.
    	if(GDSProxy.Instance.IsVipImproveRecoveryEnabled(PlayerInfoProxy.Instance().data))
    	{
	    	string colorKey = GDSProxy.Instance.GetVipImproveRecoveryEnabledString();
	    	strTime = colorKey + strTime + "[-]"; 
    	}
    	return strTime;
    }
    
    public void SetContent() {
        PlayerInfo pInfo = PlayerInfoProxy.GetPlayerInfo();
        if (pInfo == null) {
            return;
        }
        
        // Call again whenever new server stats arrive; Update measures all local recovery from
        // this moment.
        apTime_ = pInfo.recoverAP;
        bpTime_ = pInfo.recoverBP;
        updateTime = Time.realtimeSinceStartup;

        SetABP(pInfo.curAP, pInfo.curBP, 
               pInfo.maxAP, pInfo.maxBP);
    }

    /// <summary>
    /// Renders counts the caller has already projected (server value plus locally recovered
    /// points). The clamp keeps the label and slider at the max, so 65 of 60 shows "60/60" and a
    /// full slider.
    /// </summary>
    public void SetABP(int currAP, int currBP, int maxAP, int maxBP) {
    	// Points counted locally stop at the max, as the server's do.
    	currAP = Mathf.Min(currAP, maxAP);
    	currBP = Mathf.Min(currBP, maxBP);
    	if(GDSProxy.Instance.IsVipRaiseTotalEnabled(PlayerInfoProxy.Instance().data))
    	{
	    	string colorKey = GDSProxy.Instance.GetVipRaiseTotalEnabledString();
			// In the VIP case only the max part is colored, e.g. "45/" followed by the colored
			// "60".
			lb_ap.text = currAP.ToString() + '/' + colorKey + maxAP.ToString() + "[-]";
			lb_bp.text = currBP.ToString() + '/' + colorKey + maxBP.ToString() + "[-]"; 
    	}
    	else
    	{
			lb_ap.text = currAP.ToString() + '/' + maxAP.ToString();
			lb_bp.text = currBP.ToString() + '/' + maxBP.ToString();
    	}

        // The max is the divisor; with 45 of 60 the slider is 0.75.
        slider_ap.sliderValue = Mathf.Min((currAP * 1.0f) / maxAP, 1.0f);
        slider_bp.sliderValue = Mathf.Min((currBP * 1.0f) / maxBP, 1.0f);
    	if (oldAP != currAP) {		
    		oldAP = currAP;
    	}
		if (oldBP != currBP) {
    		oldBP = currBP;
    	}
    }
    
    public void Update() {
	        if ( PlayerInfoProxy.GetPlayerInfo() == null )
	            return;
            
            // Works on copies so the snapshot stays fixed for later frames.
            float apTime  = apTime_;
            float bpTime  = bpTime_;
            float rtTime   = Time.realtimeSinceStartup  - updateTime ;
            
            // Integer division gives whole recovery periods elapsed, e.g. 650 s at a period of 300
            // gives 2; the period must be nonzero or this throws.
            int addAP = (int)rtTime / PlayerInfoProxy.GetPlayerInfo().recoverAPSpeed;
            int addBP = (int)rtTime / PlayerInfoProxy.GetPlayerInfo().recoverBPSpeed;
            
            // Subtracting only the remainder within one period, plus the extra point and period
            // added below when the result is not positive, gives the countdown. With 100 s to the
            // next point and a period of 300: at 50 s elapsed, 50 remain; at 120 s, the result is
            // -20, so one point is added and 280 shown; at 420 s, addAP is 1, the result is -20
            // again, a second point is added and 280 shown.
            apTime  -= Mathf.Repeat(rtTime, PlayerInfoProxy.GetPlayerInfo().recoverAPSpeed);
            bpTime  -= Mathf.Repeat(rtTime, PlayerInfoProxy.GetPlayerInfo().recoverBPSpeed);
            
            // When positive, only the countdown is refreshed; the bars keep whatever SetABP last
            // received.
            if (apTime > 0) {
                if ((int)apTime != apShow_) {
                    // need update
                    apShow_ = (int)apTime;
                    countdown_ap.text = ComputeTimeString(apShow_);
                }
                countdown_ap_obj.SetActive(true);
            }
            else {
            	// One point short of max or closer, the timer is hidden because the next point
            	// fills the bar, and that point is shown.
            	if (PlayerInfoProxy.GetPlayerInfo().curAP + addAP + 1 >= PlayerInfoProxy.GetPlayerInfo().maxAP) {
                    countdown_ap_obj.SetActive(false);
                    // Once at the max there is no new point, and the bar already shows it.
                    if (PlayerInfoProxy.GetPlayerInfo().curAP + addAP < PlayerInfoProxy.GetPlayerInfo().maxAP) {
                        addAP++;
                	    // AP is handled first, so this call uses a BP count that the BP branch
                	    // below may raise and render again in the same frame.
                	    SetABP(PlayerInfoProxy.GetPlayerInfo().curAP + addAP, PlayerInfoProxy.GetPlayerInfo().curBP + addBP, 
                                PlayerInfoProxy.GetPlayerInfo().maxAP, PlayerInfoProxy.GetPlayerInfo().maxBP);
                    }
                }
                else {
                    countdown_ap_obj.SetActive(true);
                    addAP++;
            	    SetABP(PlayerInfoProxy.GetPlayerInfo().curAP + addAP, PlayerInfoProxy.GetPlayerInfo().curBP + addBP, 
                            PlayerInfoProxy.GetPlayerInfo().maxAP, PlayerInfoProxy.GetPlayerInfo().maxBP);
            	    // Moves on to the countdown for the following point; this branch runs on every
            	    // frame whose projection lands here, so SetABP re-renders each of those
            	    // frames.
            	    apTime  += PlayerInfoProxy.GetPlayerInfo().recoverAPSpeed;
            	    if ((int)apTime != apShow_ ) {
                        // need update
                        apShow_ = (int)apTime;
                        countdown_ap.text = ComputeTimeString(apShow_);
                    }
                }
            }
	            
            // Same steps as for AP. By now addAP includes any point added above, so SetABP here
            // shows both projected counts.
            if (bpTime > 0) {
            	if ((int)bpTime != bpShow_ ) {
                        // need update
                    bpShow_ = (int)bpTime;
                    countdown_bp.text = ComputeTimeString(bpShow_);
                }
                countdown_bp_obj.SetActive(true);
            }
            else {
                if (PlayerInfoProxy.GetPlayerInfo().curBP + addBP + 1 >= PlayerInfoProxy.GetPlayerInfo().maxBP) {
                    countdown_bp_obj.SetActive(false);
                    // Once at the max there is no new point, and the bar already shows it.
                    if (PlayerInfoProxy.GetPlayerInfo().curBP + addBP < PlayerInfoProxy.GetPlayerInfo().maxBP) {
                        addBP++;
                	    SetABP(PlayerInfoProxy.GetPlayerInfo().curAP + addAP, PlayerInfoProxy.GetPlayerInfo().curBP + addBP, 
                                PlayerInfoProxy.GetPlayerInfo().maxAP, PlayerInfoProxy.GetPlayerInfo().maxBP);
                    }
                }
                else {
                	countdown_bp_obj.SetActive(true);
                	addBP++;
            	    SetABP(PlayerInfoProxy.GetPlayerInfo().curAP + addAP, PlayerInfoProxy.GetPlayerInfo().curBP + addBP, 
                            PlayerInfoProxy.GetPlayerInfo().maxAP, PlayerInfoProxy.GetPlayerInfo().maxBP);
            	    bpTime += PlayerInfoProxy.GetPlayerInfo().recoverBPSpeed;
            	    if ((int)bpTime != bpShow_ ) {
                            // need update
                        bpShow_ = (int)bpTime;
                        countdown_bp.text = ComputeTimeString(bpShow_);
                    }
                }
            }
    }
    
    
    
    /// <summary>
    /// Posts the prompt only while AP is below max. At or above max, showFullError chooses between
    /// a plain error confirmation and ABP2's full-bar message, which may add VIP details.
    /// canUseDirectly, forceConfirm and cb go straight into the prompt's value object. The tap
    /// sound plays in both cases, but not when no player info is loaded.
    /// </summary>
    public static void TryToUseAPItem(bool canUseDirectly = true, bool forceConfirm = false, ConfirmCallback cb = null, bool showFullError = false)
    {
		PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
		if (playerInfo == null)
		{
			return;
		}

		if (playerInfo.curAP < playerInfo.maxAP)
		{
			UseItemConfirmationVO iVo = new UseItemConfirmationVO(string.Empty, UserProperty.AssetType.STAT_AP, 1, canUseDirectly, cb, UseItemConfirmationVO.UseItemType.NormalType);
			iVo.bForceConfirm = forceConfirm;
			ApplicationFacade.Instance.SendNotification("module_use_item_prompt", iVo);
		}
		else
		{
			if (showFullError)
			{
				// A single cancel-button confirmation built from a localized error string.
				ConfirmationVO vo = new ConfirmationVO(DataStr.getString("error.10154"), string.Empty, ConfirmationVO.CANCEL, null, false);
				ApplicationFacade.Instance.SendNotification("showConfirmation", vo);
			}
			else
			{
				ABP2.ShowConfirmation(true);
			}
		}
		SoundHelper.PlaySFX("UI/Button/Tap", SoundCategory.UI);
    }
    
    /// <summary>
    /// Same flow as TryToUseAPItem, using BP, its own error string and
    /// ABP2.ShowConfirmation(false).
    /// </summary>
    public static void TryToUseBPItem(bool canUseDirectly = true, bool forceConfirm = false, ConfirmCallback cb = null, bool showFullError = false)
    {
		PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
		if (playerInfo == null)
		{
			return;
		}
		if (playerInfo.curBP < playerInfo.maxBP)
		{
			UseItemConfirmationVO iVo = new UseItemConfirmationVO(string.Empty, UserProperty.AssetType.STAT_BP, 1, canUseDirectly, cb, UseItemConfirmationVO.UseItemType.NormalType);
			iVo.bForceConfirm = forceConfirm;
			ApplicationFacade.Instance.SendNotification("module_use_item_prompt", iVo);
		}
		else
		{
			if (showFullError)
			{
				ConfirmationVO vo = new ConfirmationVO(DataStr.getString("error.10155"), string.Empty, ConfirmationVO.CANCEL, null, false);
				ApplicationFacade.Instance.SendNotification("showConfirmation", vo);
			}
			else
			{
				ABP2.ShowConfirmation(false);
			}
		}
		SoundHelper.PlaySFX("UI/Button/Tap", SoundCategory.UI);
    }
    
	/// <summary>
	/// Both handlers use every default, so tapping a full bar shows ABP2.ShowConfirmation rather
	/// than the error text.
	/// </summary>
	public void OnClickAP(GameObject obj) {
        TryToUseAPItem();
    }
	
	public void OnClickBP(GameObject obj) {
        TryToUseBPItem();
    }
}
