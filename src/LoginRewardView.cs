/*
 * Builds the login reward screen from a RewardInterVO. Every daily bonus but the last becomes a
 * LoginRewardItem tile in the grid; the last one fills the gacha ad card created once in Awake and
 * names the card quoted in the bottom text. SetContent also sets the title and bottom text, starts
 * the VIP countdown and picks the VIP level icon. It starts two coroutines that fill the detail
 * screen after one second and hide it after ten. Closing reports AC_CLOSE to the action handler
 * and then destroys the tiles and their materials.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrivetorLab.Core;
using PrivetorLab.ADS;
using PrivetorUtilities;

public class LoginRewardView : MonoBehaviour
{
	public const string AC_CLOSE = "ac_close";
	
	public LoginRewardDetail detailScreen;
	public GachaAdCard adCardPrefab;
	public GameObject gachaParent;
	private GachaAdCard adCard;

	public UILabel bottomLabel;
	public UILabel titleLabel;

	public LoginRewardItem itemPrefab;
	public UIGrid cardGroup;
	public UIImageButton btn_close;
	
	public IActionHandler actionHandler;

	/// <summary>
	/// Tiles owned by this view; DestroyItems empties it before each rebuild and on close.
	/// </summary>
	private List<LoginRewardItem> rewardCardList = new List<LoginRewardItem>();
		
	private const int MAX_REWARD_TIME_COUNT = 8;
	private string adCardName;

	//VIPInfo
	public GameObject VIPInfo;
	public DownCounting VIPCountdown;
	public UILabel VIPLeftTime;
	public GameObject vipBorder;
	public UISprite VIPLVIcon;//vip lv icon
	void Awake()
	{
		// gacha ad card
		adCard = Instantiate(adCardPrefab) as GachaAdCard;
		adCard.transform.parent = gachaParent.transform;
		adCard.transform.localPosition = new Vector3(0, 0, 0);
		adCard.transform.localScale = new Vector3(1, 1, 1);
	}

	// Use this for initialization
	void Start () 
	{
		Utils.BindButtonClickEvent(btn_close.gameObject, "OnCloseClick", gameObject);
	}
	
	private void SetText(int totalDays, int today)
	{
		if(totalDays == today)
		{
			Utils.SetLabel(bottomLabel, DataStr.getString("login.statusReward.finalDay"));
		}
		else
		{
			// maxDay 7 and day 5 give 2 days left; adCardName is set by InitRewardCard, which
			// SetContent runs before this.
			Utils.SetLabel(bottomLabel,  DataStr.getString("login.statusReward.daysLeft", (totalDays - today), adCardName));
		}
		
		Utils.SetLabel(titleLabel, DataStr.getString("login.statusReward.title", today));
	}
	
	private void DestroyItems()
	{
		foreach(LoginRewardItem item in rewardCardList)
		{
			// Each tile made its own mask material, so it is destroyed along with the tile.
			Destroy(item.getBonusCheckMask.material);
			Destroy(item.gameObject);
		}
		rewardCardList.Clear();
	}
	
	public void SetContent(RewardInterVO vo)
	{
		if(vo != null)
		{
			InitRewardCard(vo.gds, vo.today.day);
			SetText(vo.today.maxDay, vo.today.day);
			SetVIPCountdown(vo.TimeInSecForVIP);
			
			// Both coroutines start together, so the detail screen is filled one second and hidden
			// ten seconds after SetContent.
			StartCoroutine(WaitAndShowDetailScreen(vo.today, vo.tomorrow));
			StartCoroutine(ShowDetailScreen());			

			if (ApplicationVO.IsFeatureOn (ApplicationVO.FEATURE_VIP))
			{
				VIPLVIcon.gameObject.SetActive(true);
				PlayerInfo pInfo = PlayerInfoProxy.GetPlayerInfo();
				// The border shows only when VIPEXPOfLV is positive.
				if(pInfo.VIPEXPOfLV > 0)
				{
					vipBorder.SetActive(true);
				}
				else
				{
					vipBorder.SetActive(false);					
				}
				// The level is padded to two digits, so 7 gives vip_lv_07 and 12 gives vip_lv_12,
				// and level 0 is forced to vip_lv_00. A level with VIP time left keeps the plain
				// name; otherwise any "_grey" is removed and one is appended, so the suffix never
				// doubles.
				VIPLVIcon.spriteName = pInfo.VIPLV >= 10 ? "vip_lv_" + pInfo.VIPLV : "vip_lv_0" + pInfo.VIPLV;
				
				if(pInfo.VIPLV == 0)
				{
					VIPLVIcon.spriteName = "vip_lv_00";
				}//have VIP level go on
				else if(pInfo.VIPLeftSecs > 0 && pInfo.VIPLV > 0)
				{
					VIPLVIcon.spriteName = VIPLVIcon.spriteName.Replace("_grey", string.Empty);
				}
				else
				{
					VIPLVIcon.spriteName = VIPLVIcon.spriteName.Replace("_grey", string.Empty) + "_grey";
				}
			}
			else
			{
				VIPLVIcon.gameObject.SetActive(false);
			}
		}
	}
	
	public IEnumerator WaitAndShowDetailScreen(DailyBonusVO today, DailyBonusVO tomo)
	{
		// allow card to transit into position first
		yield return new WaitForSeconds(1f);

		detailScreen.SetContent(today, tomo);
	}
	
	public IEnumerator ShowDetailScreen()
	{
		yield return new WaitForSeconds(10f);

		detailScreen.Show(false);
	}

	public void ShowView(bool show)
	{
		MainContainer.ShowScreenMask(show, false, false, null, null, 0.6f);
	}
	
	public void OnCloseClick()
	{
		actionHandler.handleAction(AC_CLOSE, null, this);
		
		DestroyItems();
	}
	
	public void InitRewardCard(DailyBonusVO[] vo, int today)
	{
		DestroyItems();
		
		// vo needs at least one entry, and the last one's reward.card must be non-empty. All
		// entries but the last become tiles: 8 entries give 7 tiles, and the eighth feeds the ad
		// card.
		for(int i = 0; i < vo.Length - 1; ++i)
		{
			LoginRewardItem item = Instantiate(itemPrefab) as LoginRewardItem;
			item.transform.parent = cardGroup.transform;
			item.transform.localPosition = new Vector3(0, 0, 0);
			item.transform.localScale = new Vector3(1, 1, 1);
			
			item.SetContent(vo[i], today);
			rewardCardList.Add(item);
		}
		
		// Asks the grid to lay out the new tiles.
		cardGroup.repositionNow = true;
		
		// init ad 
		InitAdCard(vo[vo.Length - 1]);
		if(vo[vo.Length - 1].reward.card[0] != null)
		{
			int id = vo[vo.Length - 1].reward.card[0].id;
			adCardName = DataStr.getString("card.name." + id);
		}
	}

	private void InitAdCard(DailyBonusVO adVO)
	{
		if(adCard != null && adVO != null && adVO.reward != null && adVO.reward.card[0] != null)
		{
			GachaAdCardVO vo = new GachaAdCardVO();
			vo.card = adVO.reward.card[0];
			
			adCard.SetAdContent(vo);
		}

	}
	

	//vip info
	private void SetVIPCountdown(int leftTimesInSecs)
	{
		if(ApplicationVO.IsFeatureOn(105))
		{
			// A negative time hides the VIP panel; zero or more shows it and feeds the countdown.
			if(leftTimesInSecs < 0)
			{
				VIPInfo.SetActive(false);
			}
			else
			{
				VIPInfo.SetActive(true);
				// The handler is removed before it is added, so repeated SetContent calls keep one
				// subscription.
				VIPCountdown.updateHandler -= OnVIPCountdownBeat;
				VIPCountdown.updateHandler += OnVIPCountdownBeat;
				VIPCountdown.timeSecs = leftTimesInSecs;
			}
		}
		else
		{
			VIPInfo.SetActive(false);
		}
	}
	
	private void OnVIPCountdownBeat(object sender, SimpleEventArgs args)
	{
		int downCounterSecs = VIPCountdown.timeSecs;
		// At zero or below the label keeps its last text.
		if(downCounterSecs <= 0)
		{
		}
		else
		{
			string timerStr = Utils.FormatDowncount((int)downCounterSecs, false);
			Utils.SetLabel(VIPLeftTime, timerStr);
		}
	}
}
