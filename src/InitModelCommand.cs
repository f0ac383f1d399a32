/*
 * Creates one proxy of each listed class and registers it with the facade, which runs the proxy's
 * OnRegister and stores it under its name. Code that fetches a proxy by name, such as
 * GameModuleMediator.appProxy, needs this command to have run first.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Registers the proxies under the names that RetrieveProxy uses; GDSProxy is the one that its
/// Instance keeps. The chat proxy ("kbChatProxy") is registered later by MainMediator.
/// </summary>
public class InitModelCommand : SimpleCommand
{
	/// <summary>
	/// Running it again stores fresh proxies under the same names, replacing the earlier ones and
	/// their state; only GDSProxy stays the same object.
	/// </summary>
	public override void Execute(INotification notification)
	{
		Facade.RegisterProxy(new PlayerPrefsProxy());
		Facade.RegisterProxy(new ApplicationProxy());
		Facade.RegisterProxy(new ModuleStackProxy());
		Facade.RegisterProxy(new MenuProxy());
		Facade.RegisterProxy(new PlayerInfoProxy());
		Facade.RegisterProxy(new FTEProxy());
		Facade.RegisterProxy(new HomeProxy());
		Facade.RegisterProxy(new QuestProxy());
		Facade.RegisterProxy(new GuildProxy());
		Facade.RegisterProxy(new CastleSiegeProxy());
		// This registers the existing singleton, not a new object, so RetrieveProxy and
		// GDSProxy.Instance return the same proxy, which GuildBossView and OTA_UITexture ask for
		// resource versions.
		Facade.RegisterProxy(GDSProxy.Instance);

		// The feature areas' proxies.
		Facade.RegisterProxy(new GachaProxy());
		Facade.RegisterProxy(new MergeProxy());
		Facade.RegisterProxy(new ItemProxy());
		Facade.RegisterProxy(new MiniGameProxy());
		Facade.RegisterProxy(new GameMessageProxy());
		Facade.RegisterProxy(new AchievementProxy());
		Facade.RegisterProxy(new GiftBoxProxy());
		Facade.RegisterProxy(new GoogleQuestProxy());
		Facade.RegisterProxy(new GuildBossProxy());
		Facade.RegisterProxy(new VIPProxy());
		Facade.RegisterProxy(new InboxProxy());
		Facade.RegisterProxy(new DeckProxy());
		Facade.RegisterProxy(new CardProxy());
		Facade.RegisterProxy(new EvolveProxy());
		Facade.RegisterProxy(new BIProxy());
		Facade.RegisterProxy(new BossProxy());
		Facade.RegisterProxy(new PVPProxy());
		Facade.RegisterProxy(new VersusProxy());
		Facade.RegisterProxy(new EventCenterProxy());
		Facade.RegisterProxy(new DailyQuestProxy());
		Facade.RegisterProxy(new PaymentProxy());
	}
}
