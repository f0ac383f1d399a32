/*
 * PureMVC proxy for the VIP screens. Each public method posts one GameService action to
 * gateway.php through DServerConnection. Its completion handler forwards the reply as a
 * notification only when success is true, so a failed request sends no notification. When
 * bFakeData is set, most methods build sample replies locally and pass them straight to the same
 * handler, so listeners get the same notification synchronously. The weekly claim and item use
 * have no sample branch and always go to the server.
 */
using PureMVC.Patterns;
using System.Collections.Generic;

public class VIPProxy : Proxy
{	
	/// <summary>
	/// Hides the base NAME; passing it to the base constructor sets the name the facade uses to
	/// register and retrieve this proxy.
	/// </summary>
	public new const string NAME = "VIPProxy";
    /// <summary>
    /// Switch for the sample-data branches; while false, every method goes to the server.
    /// </summary>
    private bool bFakeData = false;
	
	public VIPProxy() : base(NAME)
	{
	}

    public void GetVIPPacksList()
    {
        if (bFakeData)
        {
            VIPPacksVO vo = new VIPPacksVO();
            vo.success = true;
            vo.items = new ItemVO[3];
            for (int i = 0; i < 3; ++i)
            {
                vo.items[i] = new ItemVO();
                vo.items[i].itemId = i + 1;
                vo.items[i].itemDesc = "fake description for VIP pack " + i;
                vo.items[i].itemName = "fake name for VIP pack " + i;
                // Sample packs get ids 1 to 3 and costs "0:1000", "0:2000" and "0:3000".
                vo.items[i].normalCost = 0 + ":" + ((i + 1) * 1000);
            }

            this.OnGetVIPPacksCompleted(vo);

            return;
        }

        Dictionary<string, string> param = new Dictionary<string, string>{
            {"action","GameService.getVIPPacks"},
        };   
        DServerConnection.instance.Post<VIPPacksVO>("gateway.php", param, OnGetVIPPacksCompleted);
    }

    private void OnGetVIPPacksCompleted(VIPPacksVO packs)
    {
        if (packs.success)
        {
            SendNotification("notification_get_vip_packs_reply", packs);
        }
    }

    public void GetVIPGiftsList()
    {
        if (bFakeData)
        {
            VIPGiftPacksVO vo = new VIPGiftPacksVO();            
            vo.MonthlyPacks = new VIPGiftPacksData();
            // 100 hours in seconds, 360000.
            vo.MonthlyPacks.LeftTimeInSecs = 100 * 60 * 60;
            vo.MonthlyPacks.Packs = new VIPGiftPackData[1];
            vo.MonthlyPacks.Packs[0] = new VIPGiftPackData();
            vo.MonthlyPacks.Packs[0].bClaimed = true;
            vo.MonthlyPacks.Packs[0].Items = new QuestRewardNewVO[1];
            vo.MonthlyPacks.Packs[0].Items[0] = new QuestRewardNewVO();
            // Sample gift data needs a proxy registered under "gds_proxy"; if none is found, the
            // as-cast yields null and the next line throws.
            GDSProxy gdsProxy = ApplicationFacade.Instance.RetrieveProxy("gds_proxy") as GDSProxy;
            vo.MonthlyPacks.Packs[0].Items[0].card = gdsProxy.gds_GetDeckItemVO(39);

            int count = 2;
            vo.WeeklyPacks = new VIPGiftPacksData();
            vo.WeeklyPacks.LeftTimeInSecs = 100000;
            vo.WeeklyPacks.Packs = new VIPGiftPackData[count];
            for (int i = 0; i < count; i++)
            {
                vo.WeeklyPacks.Packs[i] = new VIPGiftPackData();
                VIPGiftPackData pack = vo.WeeklyPacks.Packs[i];
                pack.LV = i;
                // With count 2, i is only 0 or 1, so every sample weekly pack is marked claimed.
                pack.bClaimed = i < 3;
                pack.Items = new QuestRewardNewVO[4];
                for (int j = 0; j < 4; ++j)
                {
                    pack.Items[j] = new QuestRewardNewVO();
                    // Even slots hold a card with id (j + 1) * (i + 1), so pack 1, slot 2 asks for
                    // card 6. Odd slots hold an extra item of type 1 with count j + 1 and subtype
                    // (j + 1) + (i + 1).
                    if (j % 2 == 0)
                    {
                        GDSProxy proxy = ApplicationFacade.Instance.RetrieveProxy("gds_proxy") as GDSProxy;
                        pack.Items[j].card = proxy.gds_GetDeckItemVO((j + 1) * (i + 1));
                        pack.Items[j].count = 1;
                    }
                    else
                    {
                        pack.Items[j].extra = new RewardItemVO();
                        pack.Items[j].extra.count = j + 1;
                        pack.Items[j].count = j + 1;
                        pack.Items[j].extra.type = 1;
                        pack.Items[j].extra.subtype = (j + 1) + (i + 1);
                    }
                }
            }

            vo.success = true;

            this.OnGetVIPGiftsCompleted(vo);
            return;
        }

        Dictionary<string, string> param = new Dictionary<string, string>{
            {"action","GameService.vipGiftInfo"},
        };

        DServerConnection.instance.Post<VIPGiftPacksVO>("gateway.php", param, OnGetVIPGiftsCompleted);
    }

    private void OnGetVIPGiftsCompleted(VIPGiftPacksVO gifts)
    {
        if (gifts.success)
        {
            SendNotification("notification_get_vip_gifts_reply", gifts);
        }
    }

    public void GetVIPIntrosList()
    {
        if (bFakeData)
        {            
            string[] items = new string[10];
            for (int i = 0; i < items.Length; ++i)
            {
                if (i < 5)
                {
                    items[i] = string.Empty;
                }
                else
                {
                    items[i] = "item_" + (10000 + i);
                }
            }           

            VIPIntroVO vo = new VIPIntroVO();
            vo.success = true;
    
            this.OnGetVIPIntrosListCompleted(vo);
            return;
        }

        Dictionary<string, string> param = new Dictionary<string, string>{
            {"action","GameService.vipIntroInfo"},
        };

        DServerConnection.instance.Post<VIPIntroVO>("gateway.php", param, OnGetVIPIntrosListCompleted);
    }

    private void OnGetVIPIntrosListCompleted(VIPIntroVO intros)
    {
        if (intros.success)
        {
            SendNotification("notification_get_vip_intros_reply", intros);
        }
    }

    /// <summary>
    /// packId is sent as itemId; with sample data, a bare BaseVO with success true stands in for
    /// the reply.
    /// </summary>
    public void BuyVIPPack(int packId)
    {
        if (bFakeData)
        {
            BaseVO vo = new BaseVO();
            vo.success = true;
            
            this.OnBuyVIPPackCompleted(vo);
            return;
        }

        Dictionary<string, string> param = new Dictionary<string, string>{
            {"action","GameService.vipBuyVip"},
            {"itemId",packId.ToString()}
        };

        // The request is typed ItemsVO while the handler takes BaseVO, which compiles because
        // ItemsVO derives from BaseVO; listeners receive the ItemsVO instance.
        DServerConnection.instance.Post<ItemsVO>("gateway.php", param, OnBuyVIPPackCompleted);
    }

    private void OnBuyVIPPackCompleted(BaseVO vo)
    {
        if (vo.success)
        {
            SendNotification("notification_buy_vip_pack_reply", vo);
        }
    }

    /// <summary>
    /// No sample branch, and the success notification is sent without a body.
    /// </summary>
    public void ClaimVIPWeeklyGifts()
    {
        Dictionary<string, string> param = new Dictionary<string, string>{
            {"action","GameService.vipDrawWeeklyGift"},
        };

        DServerConnection.instance.Post<BaseVO>("gateway.php", param, OnClaimVIPWeeklyGiftsCompleted);
    }

    private void OnClaimVIPWeeklyGiftsCompleted(BaseVO vo)
    {
        if (vo.success)
        {
            SendNotification("notification_claim_weekly_gift_reply");
        }
    }

    /// <summary>
    /// The sample reply repeats the monthly part of GetVIPGiftsList's sample, but with 20 seconds
    /// left.
    /// </summary>
    public void ClaimVIPMonthlyGift()
    {
        if (bFakeData)
        {
            VIPGiftPacksVO vo = new VIPGiftPacksVO();
            vo.MonthlyPacks = new VIPGiftPacksData();
            vo.MonthlyPacks.LeftTimeInSecs = 20;
            vo.MonthlyPacks.Packs = new VIPGiftPackData[1];
            vo.MonthlyPacks.Packs[0] = new VIPGiftPackData();
            vo.MonthlyPacks.Packs[0].bClaimed = true;
            vo.MonthlyPacks.Packs[0].Items = new QuestRewardNewVO[1];
            vo.MonthlyPacks.Packs[0].Items[0] = new QuestRewardNewVO();
            GDSProxy gdsProxy = ApplicationFacade.Instance.RetrieveProxy("gds_proxy") as GDSProxy;
            vo.MonthlyPacks.Packs[0].Items[0].card = gdsProxy.gds_GetDeckItemVO(39);

            vo.success = true;

            this.OnClaimVIPMonthlyGiftsCompleted(vo);
           
            return;
        }

        Dictionary<string, string> param = new Dictionary<string, string>{
            {"action", "GameService.vipDrawMonthlyGift"},
        };

        DServerConnection.instance.Post<VIPGiftPacksVO>("gateway.php", param, OnClaimVIPMonthlyGiftsCompleted);
    }

    private void OnClaimVIPMonthlyGiftsCompleted(VIPGiftPacksVO vo)
    {
        if (vo.success)
        {
            SendNotification("notification_claim_monthly_gift_reply", vo);
        }
    }

    /// <summary>
    /// Sends the same vipBuyVip action as BuyVIPPack with the item id, but its reply goes to a
    /// separate notification with no body.
    /// </summary>
    public void OnUseVIPItem(int itemId)
    {
        Dictionary<string, string> param = new Dictionary<string, string>
        {
            { "action", "GameService.vipBuyVip" },
            { "itemId", itemId.ToString() }
        };

        DServerConnection.instance.Post<BaseVO>("gateway.php", param, OnUseVIPItemCompleted);
    }

    /// <summary>
    /// Public, unlike the other handlers, but it likewise ignores replies whose success is false.
    /// </summary>
    public void OnUseVIPItemCompleted(BaseVO vo)
    {
        if (vo.success)
        {
            SendNotification("notification_use_vip_item_reply");
        }
    }
}
