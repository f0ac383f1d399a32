/*
 * Sets up the game's PureMVC wiring in two stages. Init sends the startup notification to
 * StartupCommand. RunMainScene later binds one mediator to each view that MainContainer holds. Two
 * static switches choose between the old and new sell-card and deck-edit screens. The fighting
 * screen mediator is created twice, once per module name, so boss and PvP battles each get their
 * own instance.
 */
using PureMVC.Patterns;

/// <summary>
/// The game's facade. Init runs the startup commands; RunMainScene registers the screens'
/// mediators once MainContainer has built them; onDestroy drops every registration.
/// </summary>
public class ApplicationFacade : Facade
{
	public const string STARTUP = "startup";

	public static bool isBattleSimulator = false;

	/// <summary>
	/// Builds an ApplicationFacade when m_instance holds none, or holds a facade of another type,
	/// then returns m_instance cast to ApplicationFacade.
	/// </summary>
	public new static ApplicationFacade Instance
	{
		get
		{
			if (!(m_instance is ApplicationFacade))
			{
				new ApplicationFacade();
			}
			return (ApplicationFacade)m_instance;
		}
	}

	public void Init()
	{
		// The command must be registered before the notification is sent, or nothing would handle
		// STARTUP.
		RegisterCommand(STARTUP, typeof(StartupCommand));
		SendNotification(STARTUP);
	}

	public void RunMainScene(MainContainer c)
	{
		RegisterMediator(new HomePanelMediator(c.homePanel));
		RegisterMediator(new ConfirmDialogMediator(c.confirmDialogPanel));
		RegisterMediator(new ToolBarPanelMediator(c.toolBarPanel));
		RegisterMediator(new FTEMediator(c.ftePanel));
		RegisterMediator(new EvolveHomeMediator(c.evolveHomeView));
		// With useOldSellCard set, no sell-card mediator is registered here at all.
		if (!SellCardMediator.useOldSellCard)
		{
			RegisterMediator(new SellCardMediator(c.sellCardView));
		}
		// Exactly one deck editor is registered: the new one here when useOldDeckEdit is false, or
		// the old DeckEditPanelMediator further down when it is true.
		if (!NewDeckEditPanelMediator.useOldDeckEdit)
		{
			RegisterMediator(new NewDeckEditPanelMediator(c.newDeckEditPanelView));
		}

		// The feature areas' screens.
		RegisterMediator(new GachaPanelMediator(c.gachaPanel));
		RegisterMediator(new GachaSummaryMediator(c.gachaSummary));
		RegisterMediator(new CardBrowserMediator(c.cardBrowserPanel));
		RegisterMediator(new TargetGachaMediator(c.targetGachaViewObj));
		RegisterMediator(new CardEnhancelMediator(c.EnhanceViewObj));
		RegisterMediator(new CardMergeResultMediator(c.cardMergeResultPanel));
		RegisterMediator(new CardEvolveMediator(c.CardEvolveView));
		RegisterMediator(new EvolveResultMediator(c.evolveResultView));
		RegisterMediator(new ShopMediator(c.shopPanel));
		RegisterMediator(new UseItemPromptMediator(c.useItemPromptPanel));
		RegisterMediator(new BuyMultiItemMediator(c.buyMultiItemPanel));
		RegisterMediator(new PointDispatchPopUpMediator(c.pointDispatchPopUpPanel));
		if (NewDeckEditPanelMediator.useOldDeckEdit)
		{
			RegisterMediator(new DeckEditPanelMediator(c.deckEditPanel));
		}
		RegisterMediator(new LevelUpAnimMediator(c.levelUpAnimPanel));
		RegisterMediator(new UpgradeCardAnimMediator(c.upgradeCardAnimPanel));
		RegisterMediator(new VersusAnimMediator(c.versusAnimPanel));
		// BossProxy sends its battle replies under module_boss_fighting, and that name reaches
		// this instance.
		RegisterMediator(new FightingPanelMediator("module_boss_fighting", c.bossFightingPanel));
		RegisterMediator(new FightingPanelMediator("module_pvp_fighting", c.playerFightingPanel));
		RegisterMediator(new GuildBossMediator(c.guildBossView));
		RegisterMediator(new GuildBossResultMediator(c.guildBossResultView));
		RegisterMediator(new CastleEnterStateMediator(c.castleEnterStateView));
		RegisterMediator(new InboxPanelMediator(c.inboxPanelView));
		RegisterMediator(new ComposeMailMediator(c.composeMailView));
		RegisterMediator(new ReadMailMediator(c.readMailView));
		RegisterMediator(new ReadAttachMentMediator(c.readAttachMent));
		RegisterMediator(new LoginRewardMediator(c.loginRewardView));
		RegisterMediator(new EventCenterMediator(c.eventCenterView));
		RegisterMediator(new DailyQuestMediator(c.DailyQuestViewObj));
		RegisterMediator(new PaymentPanelMediator(c.paymentPanel));
		RegisterMediator(new VIPMediator(c.vipObj));
		RegisterMediator(new VIPLevelUpAnimMediator(c.vipLevelupObj));
		RegisterMediator(new AppIRaterMediator(c.appIRaterView));
		RegisterMediator(new SettingMediator(c.settingView));
		RegisterMediator(new PlayerInfoMediator(c.playerInfoPanel));

		// MainMediator is registered last, so every screen mediator above already exists when it
		// registers.
		RegisterMediator(new MainMediator(c));
	}

	public void onDestroy()
	{
		// Reinitializes the facade's core instead of removing each mediator and command by name.
		InitializeFacade();
	}
}
