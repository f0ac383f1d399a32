/*
 * Drives the VIP main page: the level icon and label, a remaining-time label fed by a DownCounting
 * timer, the experience bar with its percentage, and the tab container. RefreshPlayerStatus reads
 * the player info and writes it into these widgets through the static SetVIPInfo, which takes its
 * widgets as parameters. The bar can animate from a remembered value to the new one, and
 * resetExpSliderAnima arms that animation for the next refresh. Closing releases the tabs and asks
 * VIPMediator to pop the page.
 */
using UnityEngine;
using System.Collections;

public class VIPMainPage : MonoBehaviour 
{
	public UILabel				VIPLV;
	public UILabel				VIPLeftTime;
	public DownCounting			VIPCountdown;
	public UILabel				EXPToNextLV;
	public UISlider				EXPProgress;
	public UISprite				VIPLVIcon;
	public SwitchTabsContainer	TabsContainer;

	public UIEventListener		CloseButton;
	public UIEventListener		PrivilegeButton;
	public GameObject 			buyTab;
	public VipFteDialog			fteDialog;
	
	public OTA_UITexture		textureBG;
	public UITexture textureFrame; 
	
	void Start()
	{
		CloseButton.onClick = new UIEventListener.VoidDelegate(OnClosed);
		PrivilegeButton.onClick = new UIEventListener.VoidDelegate(OnShowPrivilege);
		// Each timer tick rewrites the remaining-time label from the countdown's own seconds.
		VIPCountdown.updateHandler += OnTimerCountdown;
		
		TextureHelper.SetTexture(textureFrame, TextureManager.Instance.GetTexture("VIP/vip_frame"));
	}
	
	void Update()
	{
	}
	
	private void OnTimerCountdown(object obj, SimpleEventArgs evt)
	{
		int seconds = VIPCountdown.timeSecs;
		
		PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
		if (playerInfo != null)
		{
			SetCountdownTimerLabel (ref VIPLeftTime, seconds, playerInfo.VIPLV);
		}
	}
	
	public void RefreshPlayerStatus()
	{
		textureBG.SetMiscRes("vip_MainBg", true, AssetPoolId.DEFAULT);
		PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
		if (playerInfo != null)
		{
			SetVIPInfo(ref VIPLVIcon, ref EXPProgress, ref VIPLV, ref EXPToNextLV, ref VIPLeftTime, ref VIPCountdown);
			
			// When armed, the bar animates from the remembered value; otherwise the current value
			// is remembered, so the next animation starts from here.
			if (NeedShowSliderAnima)
			{
				StartCoroutine(AnimSliderValue());
				NeedShowSliderAnima = false;
			}
			else
			{
				this.vipExpSliderLastValue = EXPProgress.sliderValue;
			}
		}
	}
	
	/// <summary>
	/// Positive time shows the duration, with a second colour tag before the time when 24 hours or
	/// less remain. Zero or less shows the inactive text for level 0 and below, and the expired
	/// text for higher levels.
	/// </summary>
	private static void SetCountdownTimerLabel(ref UILabel label, long leftTimeInSec, int lv)
	{
		if (leftTimeInSec > 0)
		{
			string sDH = PrivetorUtilities.Utils.ts2DHM(leftTimeInSec);
			if (leftTimeInSec <= 86400)
			{
				//less than 24hrs
				label.text = "[460000]" + 
					DataStr.getString("vip.chrome.duration") + 
					"[FF0000]" + sDH;
			}
			else
			{
				label.text = "[460000]" + 
					DataStr.getString("vip.chrome.duration") + sDH;
			}
		}
		else
		{
			if (lv <= 0)
			{
				label.text = "[460000]" + DataStr.getString("vip.chrome.inactivity");
			}
			else
			{
				label.text = "[460000]" + DataStr.getString("vip.chrome.expiredDuration");
			}
		}
	}
	
	public static void SetVIPInfo(ref UISprite VIPLVIcon, ref UISlider EXPProgress, ref UILabel LV, ref UILabel EXPLabel
		, ref UILabel leftTime, ref DownCounting countdownObj)
	{
		PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
		if (playerInfo != null)
		{
			LV.text = DataStr.getString("vip.chrome.level", playerInfo.VIPLV);

			if (leftTime != null)
			{
				if (countdownObj != null)
				{
					// Zero or negative remaining time is stored in the timer as 0.
					if (playerInfo.VIPLeftSecs > 0)
					{
						countdownObj.timeSecs = (int)playerInfo.VIPLeftSecs;
					}
					else
					{
						countdownObj.timeSecs = 0;
					}
				}
				SetCountdownTimerLabel (ref leftTime, playerInfo.VIPLeftSecs, playerInfo.VIPLV);
			}
			
			// The bar is experience over the level's requirement: 300 of 1200 gives 0.25 and the
			// label 25%. With no requirement, a level above 0 that has experience shows a full
			// bar.
			if (playerInfo.VIPEXPOfLV != 0)
			{
				EXPProgress.sliderValue = playerInfo.VIPEXP_RAW * 1.0f / playerInfo.VIPEXPOfLV;
				EXPLabel.text = Get1FactionFloatString(EXPProgress.sliderValue * 100) + "%";
			}
			else if (playerInfo.VIPEXP_RAW > 0 && playerInfo.VIPLV > 0)
			{
				EXPLabel.text = "100%";
				EXPProgress.sliderValue = 1;
			}
			else
			{
				EXPLabel.text = "0%";
				EXPProgress.sliderValue = 0;
			}

			// While VIP time remains, the icon uses the plain level sprite and the bar is tinted.
			// Once the time runs out, levels above 0 switch to the grey sprite and the bar turns
			// white.
			if (playerInfo.VIPLeftSecs > 0)
			{
				VIPLVIcon.spriteName = playerInfo.VIPLV >= 10 ? "vip_lv_" + playerInfo.VIPLV : "vip_lv_0" + playerInfo.VIPLV;

				UISprite foregroundSprite = EXPProgress.foreground.gameObject.GetComponent<UISprite>();
				foregroundSprite.color = new Color(0xf9 * 1.0f / 0xff, 0xd0 * 1.0f / 0xff, 0x01 * 1.0f / 0xff);
			}
			else
			{
				if (playerInfo.VIPLV == 0)
				{
					VIPLVIcon.spriteName = playerInfo.VIPLV >= 10 ? "vip_lv_" + playerInfo.VIPLV : "vip_lv_0" + playerInfo.VIPLV;
				}
				else
				{
					VIPLVIcon.spriteName = playerInfo.VIPLV >= 10 ? "vip_lv_" + playerInfo.VIPLV + "_grey" : "vip_lv_0" + playerInfo.VIPLV + "_grey";
				}
				
				UISprite foregroundSprite = EXPProgress.foreground.gameObject.GetComponent<UISprite>();
				foregroundSprite.color = Color.white;
			}
		}
	}
	
	/// <summary>
	/// fromZero makes the next animation start from an empty bar, as when the page opens; false
	/// starts it from the last remembered value.
	/// </summary>
	public void resetExpSliderAnima(bool fromZero)
	{
		NeedShowSliderAnima = true;
		if(fromZero)
			vipExpSliderLastValue = 0;
	}
	
	private float vipExpSliderTargetValue;
	private float vipExpSliderLastValue;
	public bool NeedShowSliderAnima = true;
	private float fAnimTime = 0.8f;
	IEnumerator AnimSliderValue()
	{
		vipExpSliderTargetValue = this.EXPProgress.sliderValue;
		this.EXPProgress.sliderValue = vipExpSliderLastValue;
		float distance = vipExpSliderTargetValue - vipExpSliderLastValue;
		// The step per frame works out to deltaTime divided by fAnimTime, so the speed is
		// constant: a full bar takes 0.8 seconds and a move of 0.5 takes 0.4. A zero or negative
		// distance skips the loop, and the final assignment sets the bar.
		float fulltime = distance * fAnimTime;
		this.vipExpSliderLastValue = vipExpSliderTargetValue;
		yield return new WaitForSeconds(0.3f);
		while (this.EXPProgress.sliderValue < vipExpSliderTargetValue) 
		{
			// Each frame's step is scaled by the distance, and the last step is clamped so the bar
			// never goes past it.
			if(this.EXPProgress.sliderValue + Time.deltaTime / fulltime * distance >= vipExpSliderTargetValue)
			{
				this.EXPProgress.sliderValue = vipExpSliderTargetValue;
			}
			else
			{
				this.EXPProgress.sliderValue += Time.deltaTime / fulltime * distance ;
			}
			yield return 1;
		}

		this.EXPProgress.sliderValue = vipExpSliderTargetValue;
			
		yield return 1;
	}
	
	/// <summary>
	/// Formats with two decimals and drops them only when both are zero: 25 gives "25" and 12.5
	/// gives "12.50". If the current culture writes no '.', the F2 string is returned unchanged.
	/// </summary>
	public static string Get1FactionFloatString(float fValue)
	{
		string fString = string.Format("{0:F2}", fValue);
		int index = fString.IndexOf('.');
		if (index > 0 && index + 1 < fString.Length)
		{		
			if (fString.Substring(index+1, 2).Equals("00"))
			{
				fString = fString.Substring(0, index);
			}else
			{
				fString = fString.Substring(0, index + 3);
			}
		}
		return fString;
	}
	
	public void ShowTab(SwitchTabsContainer.EVIPTab tabIdx)
	{
		// Refreshes player status before switching tabs, which also starts any armed bar
		// animation.
		RefreshPlayerStatus();
		TabsContainer.ShowTab(tabIdx);
	}
	
	void OnClosed(GameObject obj)
	{
		TabsContainer.Release();
		VIPMediator mediator = ApplicationFacade.Instance.RetrieveMediator(VIPMediator.NAME) as VIPMediator;
		if (mediator != null)
		{
			mediator.OnClose();
		}
	}
	
	void OnShowPrivilege(GameObject obj)
	{
		ApplicationFacade.Instance.SendNotification("module_vip_privilege");
	}
}
