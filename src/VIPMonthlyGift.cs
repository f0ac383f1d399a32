/*
 * Shows the monthly VIP gift: one card built from the first pack, a claim button, a month title
 * and a countdown. SetContent clears the earlier card and rebuilds it. A player who qualifies gets
 * a card that loads with a fade effect revealing the end time; otherwise a paper label panel is
 * shown. Claiming asks VIPProxy, OnClaimed rebuilds from the reply, and a countdown at zero
 * requests the gift list again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VIPMonthlyGift : MonoBehaviour 
{
	public UILabel EndTime;
	public UIImageButton ClaimTrigger;
	public Transform GiftItemRoot;
	public GameObject ItemPrefab;
	public GameObject SelectedMark;
	public GameObject MonthCardFadeEffect;
	public UILabel MonthLabel;
	public DownCounting CountdownObj;
	
	public UIPanel paperLabelPanel;
	public UILabel monthGiftTitleLabel;
	public UILabel monthGiftRequireLabel;

	private List<GameObject> GiftItems;
	
	void Start()
	{
		UIEventListener.Get(ClaimTrigger.gameObject).onClick = new UIEventListener.VoidDelegate(OnClaimClicked);
		CountdownObj.updateHandler += OnTimerCountdown;
	}
	
	void Update()
	{
	}
	
	private void OnTimerCountdown(object obj, SimpleEventArgs evt)
	{
		int seconds = CountdownObj.timeSecs;
		// Until the timer reaches zero, 59 is added before formatting, so 61 seconds are formatted
		// as 120.
		if (seconds <= 0)
		{
			RefreshNextMonthGift();
		}
		else
		{
			seconds += 59;
			string countDown = PrivetorUtilities.Utils.FormatDowncount(seconds, false);
			PrivetorUtilities.Utils.SetLabel(EndTime, countDown);
		}
	}
	
	private void RefreshNextMonthGift()
	{
		VIPProxy vipProxy = ApplicationFacade.Instance.RetrieveProxy("VIPProxy") as VIPProxy;
		vipProxy.GetVIPGiftsList();
	}
	
	public void SetContent(VIPGiftPacksData monthlyGift)
	{
		InitCardFadeEffect();
		
		ClearContent();
		
		// Packs must hold at least one entry and only the first is shown; a null first entry
		// builds no card and leaves the claim button disabled.
		VIPGiftPackData giftData = monthlyGift.Packs[0];
		
		bool Claimed = false;
		if (giftData != null)
		{
			GameObject itemObj = Instantiate(ItemPrefab) as GameObject;
			itemObj.transform.parent = GiftItemRoot;
			itemObj.transform.localPosition = Vector3.zero;
			itemObj.transform.localScale = Vector3.one;
			if (GiftItems == null)
			{
				GiftItems = new List<GameObject>();
			}
			GiftItems.Add(itemObj);

			Card cardComponent = itemObj.GetComponent<Card>();
			
			if (giftData.Items != null && giftData.Items.Length > 0)
			{
				GDSProxy gdsProxy = (GDSProxy)ApplicationFacade.Instance.RetrieveProxy("gds_proxy"); 
				// A qualifying player gets a touchable card whose load callback runs the fade
				// effect. Other players get a card with no callback and no profile touch, and the
				// paper label panel instead.
				if(gdsProxy.IsVipMonthlyGiftEnabled(PlayerInfoProxy.Instance().data))
				{
					MonthCardFadeEffect.gameObject.SetActive(true);
					cardComponent.SetContent(giftData.Items[0].card, null, false, false, OnCardLoadComplete);
					cardComponent.TouchToOpenCardProfile = true;
					paperLabelPanel.gameObject.SetActive(false);
				}
				else
				{
					MonthCardFadeEffect.gameObject.SetActive(false);
					paperLabelPanel.gameObject.SetActive(true);
					
					
					cardComponent.SetContent(giftData.Items[0].card, null, false, false, null);
					cardComponent.TouchToOpenCardProfile = false;
				}
			}
			
			// The card is shrunk to 0.9 in x and y after SetContent, and z stays at 1.
			Vector3 newScale = itemObj.transform.localScale;
			newScale.x = 0.9f;
			newScale.y = 0.9f;
			itemObj.transform.localScale = newScale;
			Claimed = giftData.bClaimed;
		}
				
		SelectedMark.SetActive(false);
		
		EndTime.text = PrivetorUtilities.Utils.ts2DHM(monthlyGift.LeftTimeInSecs);
		
		// The button starts disabled and is enabled only for an unclaimed pack while the player
		// has a VIP level above 0 and time left.
		ClaimTrigger.isEnabled = false;
		
		if (!Claimed && giftData != null)
		{
			PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
			if (playerInfo != null && playerInfo.VIPLV > 0 && playerInfo.VIPLeftSecs > 0)
			{
				ClaimTrigger.isEnabled = true;
			}
		}
		
		if (Claimed)
		{
			MonthLabel.text = DataStr.getString("vip.gift.title.nextMonth");
		}
		else
		{
			MonthLabel.text = DataStr.getString("vip.gift.title.month");
		}
		
		if (monthGiftTitleLabel != null && monthGiftRequireLabel != null)
		{
			GDSProxy gdsProxy = (GDSProxy)ApplicationFacade.Instance.RetrieveProxy("gds_proxy");
			
			monthGiftTitleLabel.text = DataStr.getString("vip.gift.title.month");
			string reqString = DataStr.getString("vip.gift.btn.required");
			
			// The required level from GDSProxy is passed into the localized format string.
			reqString = string.Format(reqString, gdsProxy.GetVipMonthlyGiftRequirdLevel());
			monthGiftRequireLabel.text = reqString;
		}
		
		
		CountdownObj.timeSecs = monthlyGift.LeftTimeInSecs;
	}
	
	private void OnClaimClicked(GameObject obj)
	{
		VIPProxy vipProxy = ApplicationFacade.Instance.RetrieveProxy("VIPProxy") as VIPProxy;
		vipProxy.ClaimVIPMonthlyGift();
		// Disabling the button at once stops a second click from sending another claim before the
		// reply. SetContent re-enables it only if the pack is still unclaimed.
		ClaimTrigger.isEnabled = false;
		SoundHelper.PlaySFX("SFX/VIP/Claim", SoundCategory.UI);
	}
	
	public void OnClaimed(VIPGiftPacksVO newContent)
	{
		SetContent(newContent.MonthlyPacks);
	}
	
	public void ClearContent()
	{
		if (GiftItems == null)
		{
			return;
		}
		
		// Each item is destroyed and its slot nulled before the list is emptied; a list never
		// created means nothing was built yet.
		for (int i = 0; i < GiftItems.Count; ++i)
		{
			if (GiftItems[i] != null)
			{
				DestroyObject(GiftItems[i]);
				GiftItems[i] = null;
			}
		}
		GiftItems.Clear();
	}
	
	private void InitCardFadeEffect()
	{
		// Resets the effect before each rebuild. The Effect child is hidden, the animator enabled,
		// every child renderer (inactive ones included) gets render queue 5000, and the end time
		// stays hidden until a card texture loads.
		Transform fadeEffect = MonthCardFadeEffect.transform.Find("Effect");
		fadeEffect.gameObject.SetActive(false);
		Animator fadeEffectAni = MonthCardFadeEffect.GetComponent<Animator>();
		fadeEffectAni.enabled = true;
		Renderer[] fadeEffectChildRenderers = MonthCardFadeEffect.GetComponentsInChildren<Renderer>(true);
		foreach(Renderer r in fadeEffectChildRenderers)
		{
			r.material.renderQueue = 5000;
		}
		
		EndTime.gameObject.SetActive(false);
	}
	private void OnCardLoadComplete(Texture texture)
	{
		// A loaded texture shows the effect, plays the reveal state, shows the end time and later
		// hides the whole effect object through the timeout. A null texture plays the _0 state and
		// keeps the end time hidden. The burn sound plays in both cases.
		if (texture != null)
		{
			Transform fadeEffect = MonthCardFadeEffect.transform.Find("Effect");
			fadeEffect.gameObject.SetActive(true);
			Animator fadeEffectAni = MonthCardFadeEffect.GetComponent<Animator>();
			fadeEffectAni.enabled = true;
			fadeEffectAni.Play("VipGiftMonthCardEffect_Animation");
			
			EndTime.gameObject.SetActive(true);
			
			
			FPSDisplay.SetTimeout(4000, delegate() {
					MonthCardFadeEffect.gameObject.SetActive(false);
			});
		}
		else
		{
			Transform fadeEffect = MonthCardFadeEffect.transform.Find("Effect");
			fadeEffect.gameObject.SetActive(false);
			Animator fadeEffectAni = MonthCardFadeEffect.GetComponent<Animator>();
			fadeEffectAni.enabled = true;
			fadeEffectAni.Play("VipGiftMonthCardEffect_Animation_0");
			
			EndTime.gameObject.SetActive(false);
		}
		
		SoundHelper.PlaySFX("SFX/VIP/PaperBurn", SoundCategory.UI);
	}
	
	IEnumerator PlayMonthCardEffect()
	{
		yield return new WaitForSeconds(1);
		Transform fadeEffect = MonthCardFadeEffect.transform.Find("Effect");
		fadeEffect.gameObject.SetActive(true);
		Animator fadeEffectAni = MonthCardFadeEffect.GetComponent<Animator>();
		fadeEffectAni.enabled = true;
		fadeEffectAni.Play("VipGiftMonthCardEffect_Animation");
		EndTime.gameObject.SetActive(true);
	}
}
