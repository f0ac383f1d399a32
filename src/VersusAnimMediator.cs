/*
 * Controls the versus screen shown before a battle, passing notifications to a VersusAnimView and
 * the view's events back to the game. The module_versus_anim notification stores the matchup in
 * data_, pushes the module, fills the view and records the rival for analytics.
 * menu_option_enter_battle checks the cost of entering, then either starts the view's battle
 * animation or prompts the player, and module_versus_stack handles a retreat. When the animation
 * ends, the view calls OnEvent with enter, and the battle request goes to the proxy that matches
 * the rival type. All of these share data_, so the versus notification must arrive before the
 * others.
 */
using PrivetorUtilities;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VersusAnimMediator : ModuleMediator
{
    public const string NAME = "VersusAnimMediator";
    private VersusVO data_;
    private VersusAnimView theView;

    public VersusAnimMediator(VersusAnimView view) : base("VersusAnimMediator", view)
    {
        // The view reports its animation milestones back through this callback; see OnEvent.
        view.onEvent = new Action<string>(this.OnEvent);
        this.theView = view;
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = base.ListNotificationInterests();
        list.Add("module_versus_anim");
        list.Add("menu_option_enter_battle");
        list.Add("module_versus_stack");
        return list;
    }

    public override string GetModuleName()
    {
        return "module_versus_anim";
    }

    public override void OnModuleSwitchedIn()
    {
        MainContainer.SetBackground("Bg/bg_boss");
        MainContainer.SetOTABackground("bg_battle", true);
    }

    public override void OnModuleSwitchedOut()
    {
    }
    /// <summary>
    /// Picks the rival type and id for the analytics proxy. It tests boss, robot boss, guild,
    /// castle, castle NPC and garrisons in that order and falls back to a user rival, so the first
    /// non-null side wins.
    /// </summary>
    public void saveRivalBIInfor() {
        string type = string.Empty;
        string uid = string.Empty;
        if (data_.boss != null) {
            type = "boss";
            uid = data_.boss.bossId.ToString();
        } else if (data_.robotBoss != null) {
            type = "robotBoss";
            uid = data_.robotBoss.uid;
        } else if (data_.rivalGuild != null) {
            type = "rivalGuild";
            uid = data_.rivalGuild.uid;
        } else if (data_.rivalCastle != null) {
            type = "rivalCastle";
            uid = data_.rivalCastle.uid;
        } else if (data_.rivalCastleNpc != null) {
            type = "rivalCastleNpc";
            uid = data_.rivalCastleNpc.uid;
        } else if (data_.rivalCastleGarrisons != null) {
            type = "rivalCastleGarrisons";
            uid = data_.rivalCastleGarrisons.uid;
        } else {
            type = "rivalUser";
            uid = data_.rival.uid;
        }
        BIProxy bip = ApplicationFacade.Instance.RetrieveProxy("BIProxy") as BIProxy;
        bip.battleRivalType = type;
        bip.battleRivalID = uid;
    }
	public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        base.HandleNotification(notification);
        switch (notification.Name)
        {
            case "module_versus_anim":
            {
                ModuleStackProxy proxy = ApplicationFacade.Instance.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
                BIProxy bIProxy = ApplicationFacade.Instance.RetrieveProxy("BIProxy") as BIProxy;
                // Records the module popped last as the battle source before this module is pushed
                // on top.
                bIProxy.battleSource = proxy.LastPopedModule();

                this.Push(false, true);
                MainContainer.HideSideBar(true);
				
				data_ = notification.Body as VersusVO;
				
				versusAnimView.SetContent(data_);
				
				// Guild duels use their own background. A castle NPC or garrison background set
				// next replaces it.
				if (data_.rivalGuild != null)
                {
					MainContainer.SetOTABackground("duel_bg", true);
                }

                if (data_.rivalCastleNpc != null)
                {
					MainContainer.SetOTABackground("bg_castle_enter_battle_npc", true);
                }
                else if (data_.rivalCastleGarrisons != null)
                {
					MainContainer.SetOTABackground("bg_castle_enter_battle_guard", true);
                }

                // Tells the first-time-experience flow that the boss screen is showing.
                SendNotification("fte_command_msg", "fte_command_boss_show");
                
                saveRivalBIInfor();
                break;
            }
            case "menu_option_enter_battle":
                // User rivals charge an entry cost. costType 1 is item 3, with a prompt to buy the
                // shortfall, e.g. a cost of 5 with 2 owned offers 3. costType 3 is gems and sends
                // the player to payment when short. costType 2 is gold and shows a warning when
                // short. costType 4 is free, and any other value is itself an item id.
                if (data_.rival != null) {
                    VersusProxy versusProxy = ApplicationFacade.Instance.RetrieveProxy("VersusProxy") as VersusProxy;
                    ArenaRivalItemVO rival = versusProxy.rival;
                    if (rival.costType == 1) {
                        ItemProxy itemProxy = ApplicationFacade.Instance.RetrieveProxy("ItemProxy") as ItemProxy;
                        int itemCount = itemProxy.GetItemCount(3);
                        if (rival.costValue > itemCount) {
                            // The battle starts only after the player confirms the purchase.
                            // Declining leaves the screen as it is.
                            UseItemConfirmationVO data = new UseItemConfirmationVO(string.Empty, 3, rival.costValue - itemCount, false, delegate(bool ok) {
                                if (ok) {
                                    this.StartBattleAni();
                                }
                            }, UseItemConfirmationVO.UseItemType.NormalType) {
                                bForceConfirm = true,
                                buttonText = DataStr.getString("confirmDialog.buyAnduse"),
                                ignoreHave = true
                            };
                            SendNotification("module_use_item_prompt", data);
                        } else {
                            this.StartBattleAni();
                        }
                    } else if (rival.costType == 3) {
                        PlayerInfoProxy playerInfoProxy = ApplicationFacade.Instance.RetrieveProxy("PlayerInfoProxy") as PlayerInfoProxy;
                        int gems = playerInfoProxy.GetResourceByName("gems");
                        if (rival.costValue > gems) {
                            PaymentProxy paymentProxy = ApplicationFacade.Instance.RetrieveProxy("PaymentProxy") as PaymentProxy;
                            paymentProxy.Payouts();
                            // Returning here skips the interstitial-ad check below, as the other
                            // shortfall branches also do.
                            return;
                        } else {
                            this.StartBattleAni();
                        }
                    } else if (rival.costType == 2) {
                        PlayerInfoProxy playerInfoProxy = ApplicationFacade.Instance.RetrieveProxy("PlayerInfoProxy") as PlayerInfoProxy;
                        int gold = playerInfoProxy.GetResourceByName("gold");
                        if (rival.costValue > gold) {
                            ConfirmationVO confirmation = new ConfirmationVO(DataStr.getString("playerInfo.gold.confirmation"), string.Empty, ConfirmationVO.BUTTON_OK, null, false);
                            ApplicationFacade.Instance.SendNotification("showConfirmation", confirmation);
                            return;
                        } else {
                            this.StartBattleAni();
                        }
                    } else if (rival.costType == 4) {
                        this.StartBattleAni();
                    } else {
                        int costType = rival.costType;
                        ItemProxy itemProxy = ApplicationFacade.Instance.RetrieveProxy("ItemProxy") as ItemProxy;
                        int itemCount = itemProxy.GetItemCount(costType);
                        string itemName = DataStr.getString("item.name." + costType);
                        if (rival.costValue > itemCount) {
                            ConfirmationVO confirmation = new ConfirmationVO(DataStr.getString("error.10152", new object[] { itemName }), string.Empty, ConfirmationVO.BUTTON_OK, null, false);
                            ApplicationFacade.Instance.SendNotification("showConfirmation", confirmation);
                            return;
                        } else {
                            this.StartBattleAni();
                        }
                    }
                } else if (data_.rivalGuild != null) {
                    this.StartBattleAni();
                } else if (HasBP()) {
                    this.StartBattleAni();
                } else {
                    BuyAndUseBP();
                }

                // Raid bosses found through quests request the first-battle interstitial ad.
                if (data_ != null && data_.boss != null && data_.boss.source == "quest" && data_.boss.type == "raid")
                    ApplicationFacade.Instance.SendNotification("notification_interstitial_ads_type", INTERSTITIALADS_TRIGGERTYPE.First_Battle);
                break;
				
            // Retreat restores the default music and records the retreat. Castle battles then go
            // through their own exit flows, while other battles simply pop this module.
            case "module_versus_stack":
                SoundHelper.PlayDefaultBG();
                SoundHelper.PlaySFX("UI/Button/Battle/Retreat", SoundCategory.UI);
                BIProxy retreatProxy = ApplicationFacade.Instance.RetrieveProxy("BIProxy") as BIProxy;
                retreatProxy.recordBattleRetreatEvent();
                if (data_.rivalCastle != null)
                {
                    RetreatCastleEncounterBattle();
                }
                else if (data_.rivalCastleNpc != null)
                {
                    RetreateCastleNpcBattle();
                }
                else if (data_.rivalCastleGarrisons != null)
                {
                    RetreatCastleGarrisonBattle();
                }
                else
                {
                    this.Pop(true);
                }

                break;
        }
    }

    /// <summary>
    /// Fetches the entry status of the castle held by CastleEnterStateMediator and lets the siege
    /// proxy's NPC retreat handler process the reply.
    /// </summary>
    private void RetreateCastleNpcBattle ()
    {
        CastleSiegeProxy siegeProxy = this.Facade.RetrieveProxy("CastleSiegeProxy") as CastleSiegeProxy;
        CastleEnterStateMediator castleEnterStateMediator = ApplicationFacade.Instance.RetrieveMediator("CastleEnterStateMediator") as CastleEnterStateMediator;
        string castleId = castleEnterStateMediator.GetCastleId().ToString();
        siegeProxy.getEnterCastleStatus(castleId, siegeProxy.retreateCastleNpcBattle);
    }

    /// <summary>
    /// Does the same status fetch as an NPC retreat, but the reply goes to popAndEnterCastle.
    /// </summary>
    private void RetreatCastleGarrisonBattle()
    {
        CastleSiegeProxy siegeProxy = this.Facade.RetrieveProxy("CastleSiegeProxy") as CastleSiegeProxy;
        CastleEnterStateMediator castleEnterStateMediator = ApplicationFacade.Instance.RetrieveMediator("CastleEnterStateMediator") as CastleEnterStateMediator;
        string castleId = castleEnterStateMediator.GetCastleId().ToString();
        siegeProxy.getEnterCastleStatus(castleId, siegeProxy.popAndEnterCastle);
    }

    /// <summary>
    /// Refocuses the map, then leaves through the view's delayed JumpPage when a view exists, or
    /// pops at once otherwise. It then reports the retreat to the siege proxy.
    /// </summary>
    private void RetreatCastleEncounterBattle()
    {
        MainContainer._instance.MapFocusIn();
        if (theView != null)
        {
            theView.JumpPage();
        }
        else
        {
            Pop(true);
        }

        CastleSiegeProxy siegeProxy = this.Facade.RetrieveProxy("CastleSiegeProxy") as CastleSiegeProxy;
        siegeProxy.encounterRetreat();
    }

    /// <summary>
    /// A positive costLimit caps the BP needed; e.g. with a limit of 20, a deck cost of 35 and 25
    /// BP, the check passes since 25 is at least 20. Without a limit, the full deck cost is
    /// required.
    /// </summary>
    public bool HasBP()
    {
        if (data_.costLimit > 0)
        {
            return (playerInfo.curBP >= Math.Min(data_.costLimit, playerInfo.totalCost));
        }
        return (playerInfo.curBP >= playerInfo.totalCost);
    }
    public void BuyAndUseBP()
    {
        // If even a full BP bar is below the deck cost, buying BP cannot help, so only a tip is
        // shown.
        if (playerInfo.maxBP < playerInfo.totalCost)
        {
            string confirmString = DataStr.getString("deck.saveTip.exceed");

            ConfirmationVO notification = new ConfirmationVO(confirmString, "Tip", ConfirmationVO.BUTTON_OK, delegate(bool yes)
            {
            }, false);
            this.SendNotification("showConfirmation", notification);
        }
        else
        {
            // The prompt offers one BP item; the fight starts only if the player confirms.
            UseItemConfirmationVO data = new UseItemConfirmationVO(string.Empty, UserProperty.AssetType.STAT_BP, 1, true, delegate(bool yes)
            {
                if (yes)
                {
                    this.StartBattleAni();
                }
            }, UseItemConfirmationVO.UseItemType.NormalType);
            this.SendNotification("module_use_item_prompt", data);
        }
    }

    private void StartBattleAni()
    {
        HDebug.Log(" ####################################### \n");
        MainContainer.HideSideBar(true);
        // The view plays its leave animation and then raises the enter event, which sends the
        // battle request.
        versusAnimView.BeginBattle();
    }

    public VersusAnimView versusAnimView {
        get
        {
            return (this.ViewComponent as VersusAnimView);
        }
    }

    /// <summary>
    /// Handles the view's events: enter sends the battle request, EndAnimation raises the side bar,
    /// and PopView leaves the module.
    /// </summary>
    public void OnEvent(string e)
    {
        switch (e)
        {
            // Rival sides are tried in the order boss, robot boss, guild, castle, castle NPC,
            // garrisons, with a user rival last. The first non-null one decides which proxy starts
            // the battle.
            case "enter":
                this.Pop(false);
                if (data_.boss != null)
                {
                    BossItemVO boss = data_.boss;
                    BossProxy proxy = this.Facade.RetrieveProxy("BossProxy") as BossProxy;
                    proxy.Battle(boss.battleId, boss.finder, boss.source);
                }
                else if (data_.robotBoss != null)
                {
                    VersusSideVO robotBoss = data_.robotBoss;
                    BossProxy bossProxy = this.Facade.RetrieveProxy("BossProxy") as BossProxy;
                    // Robot boss battles are always sent with the quest source.
                    bossProxy.BattleRobot(robotBoss.battleId, robotBoss.finder, "quest");
                }
                else if (data_.rivalGuild != null)
                {
                    VersusSideVO rivalGuild = data_.rivalGuild;
                    GuildProxy guildProxy = this.Facade.RetrieveProxy("GuildProxy") as GuildProxy;
                    guildProxy.memberPK(rivalGuild.uid);
                }
                else if (data_.rivalCastle != null)
                {
                    CastleSiegeProxy siegeProxy = this.Facade.RetrieveProxy("CastleSiegeProxy") as CastleSiegeProxy;
                    siegeProxy.encounterBattle();
                }
                else if(data_.rivalCastleNpc != null)
                {
                    CastleSiegeProxy siegeProxy = this.Facade.RetrieveProxy("CastleSiegeProxy") as CastleSiegeProxy;
                    siegeProxy.castleNpcEncounter();
                }
                else if (data_.rivalCastleGarrisons != null)
                {
                    VersusSideVO rivalGarrison = data_.rivalCastleGarrisons;
                    CastleSiegeProxy siegeProxy = this.Facade.RetrieveProxy("CastleSiegeProxy") as CastleSiegeProxy;
                    siegeProxy.castleGarrisonEncounter(rivalGarrison.uid);
                }
                else
                {
                    PVPProxy pvpProxy = this.Facade.RetrieveProxy("PVPProxy") as PVPProxy;
                    pvpProxy.battleWithUser(data_.rival.uid);
                }
                break;
				
            case "EndAnimation":
                MainContainer.MoveUpSideBar("versus");
                break;
				
            case "PopView":
                this.Pop(true);
                break;
        }
    }
    /// <summary>
    /// The proxy is looked up on each access, so the value reflects the player's current BP and
    /// cost.
    /// </summary>
    public PlayerInfo playerInfo
    {
        get
        {
            PlayerInfoProxy proxy = Facade.RetrieveProxy("PlayerInfoProxy") as PlayerInfoProxy;
            return proxy.data;
        }
    }
}
