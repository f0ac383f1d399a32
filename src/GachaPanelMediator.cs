/*
 * Mediates the gacha module: it caches the gacha list, redraws the panel on switch-in and on data
 * changes, and routes draw results to the card browser, summary and reward pop-ups. The list
 * arrives with getGachaOk, and each draw reply arrives with doGachaOk, which patches the cached
 * list in place. Target cards chosen elsewhere are kept in targetCardList and copied onto the list
 * by UpdateTargetGacha before each redraw. The flags bShowAppIRater, shouldCheckAppRater and
 * havePopedExtraRewards chain the extra-reward pop-up and the rating prompt across switch-ins.
 * targetid links a list click to a later VIP retry.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class GachaPanelMediator : ModuleMediator
{
    public const string NAME = "GachaPanelMediator";

    private GachaListVO data;
    private GachaEventsVO eventData;
    private GachaResultVO gachaResult;

    /// <summary>
    /// Set when a draw yields a card of five stars or more; the next checkAppIRater shows the
    /// rating prompt and clears it.
    /// </summary>
    private bool bShowAppIRater = false;
    private bool shouldCheckAppRater = false;
	private Dictionary<string, DeckItemVO> targetCardList = new Dictionary<string, DeckItemVO> ();
    /// <summary>
    /// Keeps pending extra rewards from popping up twice until checkAppIRater clears it.
    /// </summary>
    private bool havePopedExtraRewards = false;

    /// <summary>
    /// Set by a VIP level-up notification; the next switch-in reloads the list instead of drawing
    /// the panel.
    /// </summary>
    private bool needGetGachaInfo = false;

	/// <summary>
	/// Target card id of the last draw started from the list, empty when the entry had no target.
	/// </summary>
	private string targetid;

	/// <summary>
	/// True from a normal switch-in until switch-out; item list updates redraw the panel only while
	/// it holds.
	/// </summary>
	private bool moduleOnTop = false;

    public GachaPanelMediator(GachaPanelView view)
        : base(NAME, view)
    {

    }

    public GachaPanelView gachaPanelView
    {
        get { return ViewComponent as GachaPanelView; }
    }

    public override string GetModuleName()
    {
        return "module_gacha";
    }

    public override void OnRegister()
    {
        base.OnRegister();
        gachaPanelView.listItemClickHandler = OnListItemClick;
        gachaPanelView.extraBonusCardClickCallBack = setScrollResetPositionFalse;
    }

    /// <summary>
    /// Passed as the close callback of the extra-rewards pop-up, and also called directly on
    /// switch-in once the rating check is enabled.
    /// </summary>
    public void checkAppIRater()
    {
        havePopedExtraRewards = false;
        shouldCheckAppRater = true;
        if (bShowAppIRater)
        {
            SendNotification("module_app_irater");
            bShowAppIRater = false;
        }
    }

    public override void OnModuleSwitchedIn()
    {
        // After a VIP level-up the list is requested again with "-1", and this switch-in draws
        // nothing. The getGachaOk reply then pushes the module afresh.
        if (needGetGachaInfo)
        {
            needGetGachaInfo = false;
            GachaProxy gachaProxy = Facade.RetrieveProxy("GachaProxy") as GachaProxy;
            gachaProxy.GetGacha("-1");
        }
        else
        {
			moduleOnTop = true;

			MainContainer.SetBackground("Bg/bg_deck");

            if (data != null)
            {
				UpdateTargetGacha();
                gachaPanelView.SetContent(data, data.resetPosition);
            }

            GachaProxy gachaProxy = ApplicationFacade.Instance.RetrieveProxy("GachaProxy") as GachaProxy;

            QuestRewardNewVO[] rewards = gachaProxy.extraRewards;

            // Rewards left by the last draw are taken from the proxy and cleared, so they pop up
            // once. The rating check then waits for the pop-up's callback.
            if (!havePopedExtraRewards && rewards != null)
            {
                havePopedExtraRewards = true;
                shouldCheckAppRater = false;
                gachaProxy.extraRewards = null;
                gachaPanelView.showExtraRewards(rewards, checkAppIRater);
            }

            if (shouldCheckAppRater)
            {
                checkAppIRater();
            }
            AssetPool.Instance.Release(AssetPoolId.CARD_640);

            // update other modules about global packs changed
            if (PlayerInfoProxy.GetPlayerInfo().globalPackChanged)
                SendNotification("set_side_bar_tip", new SideButtonTipVO("inventory", 0));

            if (FTEProxy.IsStageComplete(FTEProxy.PHASE_TAP_ANYWHERE)) {
                SendNotification ("fte_command_msg", "fte_command_currency_gacha");
            }

            SendNotification("notification_get_interstitial_ads");
        }
    }

    public override void OnModuleSwitchedOut()
    {
		moduleOnTop = false;
        base.OnModuleSwitchedOut();
        // Makes the next redraw keep the list's scroll position; this needs data to be loaded.
        data.resetPosition = false;
        SendNotification("hideSideToolBarTip");
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> retVal = base.ListNotificationInterests();
        retVal.Add("getGachaOk");
        retVal.Add("doGachaOk");
        retVal.Add("fte_ping_hint_object");
        retVal.Add("getCachaEvent");
        retVal.Add("item_list_updated");
        retVal.Add("gachaVipRetry");
		retVal.Add("notification_confirm_target_gacha_card");
		retVal.Add("notification_vip_level_up");
        return retVal;
    }

    public override void HandleNotification(INotification notification)
    {
        base.HandleNotification(notification);
        switch (notification.Name)
        {
            case "getGachaOk":

                // addRate arrives scaled by 10000, so 15000 becomes 1.5 and the item shows it as
                // "x 1.5".
                data = notification.Body as GachaListVO;
                foreach(GachaItemVO vo in data.gacha)
                {
                    vo.addRate /= 10000f;
                }
                // An active module is popped first, then pushed again with the new list.
                if (isActive)
                {
                    Pop(false);
                }
                Push(false);
                SendNotification("fte_command_msg", "fte_command_gacha_list");
                break;
            case "doGachaOk":

                gachaResult = notification.Body as GachaResultVO;

                data.playerInfo = gachaResult.playerInfo;

                // A draw that items may pay for reloads the items; their update redraws the ticket count.
                if (System.Array.Exists(data.gacha, g => g.gachaId == gachaResult.curGachaId && System.Array.Exists(g.cost, c => c.costType.StartsWith("item:"))))
                {
                    (Facade.RetrieveProxy("ItemProxy") as ItemProxy).GetItemsManifest(null, null);
                }

                // Reward items are parked on the proxy and shown on the next switch-in.
                if (gachaResult.rewardItems != null)
                {
                    GachaProxy proxy = ApplicationFacade.Instance.RetrieveProxy("GachaProxy") as GachaProxy;
                    proxy.extraRewards = gachaResult.rewardItems;
                }
                // A next tier replaces the drawn entry in place, with its rate rescaled the same
                // way as the list.
                if(gachaResult.nextTier != null)
                {
                    for(int i = 0; i < data.gacha.Length; i++)
                    {
                        if(data.gacha[i].gachaId == gachaResult.curGachaId)
                        {
                            data.gacha[i] = gachaResult.nextTier;
                            data.gacha[i].addRate /= 10000f;
                            break;
                        }
                    }
                }

				GachaProxy gachaProxy = ApplicationFacade.Instance.RetrieveProxy("GachaProxy") as GachaProxy;
				
				// Several cards go to the summary, while a single card opens the browser. A single
				// card arriving while a summary is open is passed on to replace its entry in that
				// summary.
				if(gachaResult.drop.cardList.Length > 1)
				{
					gachaProxy.isMultiSummary = true;
					gachaProxy.isSingleGacha = false;
					SendNotification("module_gacha_summary", gachaResult);
				}
				else
				{
                    // isSingleGacha is true only when no summary is open, and only then is the
                    // card id kept as lastGachaId.
                    gachaProxy.isSingleGacha = gachaProxy.isMultiSummary ? false : true;

					DeckItemVO dvo = gachaResult.drop.cardList[0];

                    if (gachaProxy.isSingleGacha)
                    {
                        gachaProxy.lastGachaId = dvo.id;
                    }
					
					SendNotification("showCardBrowserfromGacha", dvo);
                    SendNotification("module_get_new_card", gachaResult.drop.cardList);

                    if (gachaProxy.isMultiSummary)
                    {
                        SendNotification("vipRetryMultiReplace", gachaResult);
                    }
				}
                // One card of five stars or more is enough to flag the rating prompt and trigger
                // the ad, once per result.
                for (int i = 0; i < gachaResult.drop.cardList.Length; ++i)
                {
                    if (gachaResult.drop.cardList[i].star >= 5)
                    {
                        bShowAppIRater = true;
						SendNotification("notification_interstitial_ads_type", INTERSTITIALADS_TRIGGERTYPE.Star5_Summon);
                        break;
                    }
                }
				// Chosen targets are re-applied before the redraw because entries may have just
				// been replaced.
				UpdateTargetGacha();
				gachaPanelView.SetContent(data, data.resetPosition);
                break;
            case "fte_ping_hint_object":
                // This return leaves the whole handler while the panel view is disabled.
                if (!gachaPanelView.enabled)
                    return;
                string id = notification.Body as string;
                GameObject obj = gachaPanelView.pingFTEObjext(id);
                if (obj != null)
                {

                    SendNotification("fte_pong_hint_no_change_pos", obj);
                }
                break;
            case "getCachaEvent":
                if(gachaPanelView.gachaRecentView != null)
                {
                    eventData = notification.Body as GachaEventsVO;
                    gachaPanelView.gachaRecentView.gameObject.SetActive(true);
                    gachaPanelView.gachaRecentView.SetContent(eventData);
                }
                break;

            case "item_list_updated":
                if (moduleOnTop && data != null)
                {
                    data.resetPosition = false;
					UpdateTargetGacha();
                    gachaPanelView.SetContent(data, data.resetPosition);
                }
                break;
            
            case "gachaVipRetry":

                DeckItemVO drop = notification.Body as DeckItemVO;
                GachaProxy gp = ApplicationFacade.Instance.RetrieveProxy("GachaProxy") as GachaProxy;

                // Uses the retry counts from the last doGachaOk result. With none left, only an
                // error confirmation is shown.
                if (gachaResult.gachaRetryCount <= 0)
                {
                    ConfirmationVO confirmVO = new ConfirmationVO(DataStr.getString("vip.gacha.text.errorText"), null, ConfirmationVO.BUTTON_OK_CANCEL);
                    SendNotification("showConfirmation", confirmVO);
                }
                else
                {

                    string dropName = DataStr.getString("card.name." + drop.id);
                    string text = string.Format(DataStr.getString("vip.gacha.text.popUpText"), dropName);
                    string tips = string.Format(DataStr.getString("vip.gacha.btn.popUpTips"), gachaResult.gachaRetryCount, gachaResult.gachaRetryMaxCount);
                    // The retry is sent only on OK, with the dropped card and the target id from
                    // the last list click.
                    ConfirmationVO vo = new ConfirmationVO(text, null, tips, ConfirmationVO.BUTTON_OK_CANCEL, (ok) => {
                        if (ok)
                        {
                            gp.DoGachaVipRetry(drop, targetid);
                        }
                    });
                    SendNotification("showConfirmation", vo);
                }
                break;

			case "notification_confirm_target_gacha_card":
				TargetGachaMarkedVO confirm = notification.Body as TargetGachaMarkedVO;
				// Stored per gacha id, a later choice replacing an earlier one. UpdateTargetGacha
				// applies them.
				if (targetCardList.ContainsKey(confirm.gachaId)) {
					targetCardList[confirm.gachaId] = confirm.targetCardVO;
				} else {
					targetCardList.Add(confirm.gachaId, confirm.targetCardVO);
				}
				
				break;
            case "notification_vip_level_up":                       
                needGetGachaInfo = (bool)notification.Body;
                break;
        }
    }

    /// <summary>
    /// Installed as the view's extra-bonus-card click callback, so the next redraw keeps the scroll
    /// position.
    /// </summary>
    private void setScrollResetPositionFalse()
    {
        data.resetPosition = false;
    }

    void OnListItemClick(GachaItemVO gacha)
    {
        GachaProxy gachaProxy = Facade.RetrieveProxy("GachaProxy") as GachaProxy;
		// Kept in targetid so gachaVipRetry can send the same target.
		targetid = gacha.targetCardVO == null ? string.Empty : gacha.targetCardVO.id.ToString();
        gachaProxy.DoGacha(gacha.gachaId, targetid);
    }

	/// <summary>
	/// For each stored choice, sets the target card on the first list entry with that gacha id. Ids
	/// missing from the list are ignored.
	/// </summary>
	void UpdateTargetGacha()
	{
		if (data != null && targetCardList.Count > 0) {
			foreach (string key in targetCardList.Keys) {
				for (int i = 0; i < data.gacha.Length; ++i) {
					if (data.gacha[i].gachaId == key) {
						data.gacha[i].targetCardVO = targetCardList[key];
						break;
					}
				}
			}
		}
	}
}
