// The start: what the Unity player does before the game's code runs. It registers the two scenes,
// fills what a scene file would hold beyond its serialized fields, points the development build's
// "Dev" server at its setting, and loads the first scene.
using System.IO;
using UnityEngine;

public static class GameStart
{
    public static void Boot(string serverUrl, string dataPath)
    {
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
        Versions.devServerUrl = serverUrl;
        ApplicationVO.serverDict["Dev"] = Versions.devServerUrl;
        EngineHost.RegisterScene("LoadingScene", typeof(LoadingScene));
        EngineHost.RegisterScene("MainScene", typeof(MainContainer));
        EngineHost.SceneBuilt = Fill;
        Application.LoadLevel("LoadingScene");
    }

    static void Fill(string scene, GameObject root)
    {
        if (scene != "MainScene") return;
        MainContainer main = root.GetComponent<MainContainer>();
        FillHints(main);
        FillNavigation(main);
        FillGacha(main);
        FillEnhance(main);
        FillBattle(main);
        FillMail(main);
        FillQuests(main);
        FillPayment(main);
    }

    static void FillHints(MainContainer main)
    {
        main.connectingObj.AddComponent<UISprite>().spriteName = "connecting";
        main.hintMsg = new UILabel[5];
        for (int i = 0; i < main.hintMsg.Length; i++)
        {
            GameObject go = new GameObject("hintMsg" + i);
            go.transform.parent = main.RootPanel.transform;
            main.hintMsg[i] = go.AddComponent<UILabel>();
            go.SetActive(false);
        }
    }

    static void FillNavigation(MainContainer main)
    {
        main.toolBarPanel.grid.arrangement = UIGrid.Arrangement.Vertical;
        main.toolBarPanel.grid.cellHeight = 80f;
        UIButtonMessage maskTap = main.screenMask.gameObject.AddComponent<UIButtonMessage>();
        maskTap.target = main.gameObject;
        maskTap.functionName = "OnScreenMaskTap";
        new GameObject("EscapeResponse").AddComponent<EscapeResponseManager>().transform.parent = main.transform;
    }

    static void FillGacha(MainContainer main)
    {
    }

    static void FillEnhance(MainContainer main)
    {
    }

    static void FillBattle(MainContainer main)
    {
        GuildBossResultGroupView group = (GuildBossResultGroupView)Prefab(typeof(GuildBossResultGroupView));
        group.memberList.itemPrefab = (GuildBossResultMemberView)Prefab(typeof(GuildBossResultMemberView));
        main.guildBossResultPrefab.groupList.itemPrefab = group;
        Forces(main.bossFightingPrefab, typeof(BossForce));
        Forces(main.playerFightingPrefab, typeof(EnemyForce));
        GuildBossView boss = main.guildBossPrefab;
        boss.lb_bossName = Child<UILabel>(boss.go_boss, "lb_bossName");
        boss.lb_bossHP = Child<UILabel>(boss.go_boss, "lb_bossHP");

        VersusAnimView versus = main.versusAnimPrefab;
        versus.leftTeam = new GameObject[3];
        versus.rightTeam = new GameObject[3];
        versus.leftCombo = new OTA_UITexture[12];
        versus.rightCombo = new OTA_UITexture[12];
        for (int i = 0; i < 3; i++)
        {
            versus.leftTeam[i] = ComboTeam(versus, "leftTeam" + i, versus.leftCombo, i);
            versus.rightTeam[i] = ComboTeam(versus, "rightTeam" + i, versus.rightCombo, i);
        }
    }

    static Component Prefab(System.Type type, string folder = "Battle/")
    {
        EngineHost.RegisterPrefab(folder + type.Name, type);
        return Resources.Load<GameObject>(folder + type.Name).GetComponent(type);
    }

    /// <summary>A battle screen's own army (host) and opponent (guest), held inside the screen.</summary>
    static void Forces(BaseFighting view, System.Type guest)
    {
        view.host = (BaseForce)Prefab(typeof(ArmyForce), "Battle/" + view.GetType().Name + "/");
        view.guest = (BaseForce)Prefab(guest);
        view.host.transform.parent = view.transform;
        view.guest.transform.parent = view.transform;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    static GameObject ComboTeam(Component view, string name, OTA_UITexture[] icons, int team)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = view.transform;
        for (int j = 0; j < 4; j++)
        {
            icons[team * 4 + j] = Child<OTA_UITexture>(go, "combo" + j);
        }
        return go;
    }

    static void FillMail(MainContainer main)
    {
    }

    static void FillQuests(MainContainer main)
    {
    }

    static void FillPayment(MainContainer main)
    {
        // The store's listener is in the scene from the start, so the first payout list finds it.
        EmptyChild(main.transform, "StoreKitListener").AddComponent<StoreKitListener>();
        PaymentPanelView store = main.paymentPrefab;
        store.go_buy_highlight = EmptyChild(store.transform, "go_buy_highlight");
        store.go_cardRoot = EmptyChild(store.transform, "go_cardRoot");
        store.VIPInfo = EmptyChild(store.transform, "VIPInfo");
        foreach (Component part in new Component[] { store.VIPLV, store.VIPExp, store.VIPLVIcon, store.VIPExpProgress, store.vipPopup }) part.transform.parent = store.VIPInfo.transform;
        // A row's badge is hidden until a package with a special note shows it.
        store.itemPrefab.special.gameObject.SetActive(false);
        store.itemPrefab.specialbg.gameObject.SetActive(false);
        EngineHost.RegisterPrefab("Payment/CouponReward", typeof(CouponReward));
        EngineHost.RegisterPrefab("Prefabs/CommonReward", typeof(CommonReward));
        store.couponRewardPrefab = Resources.Load<GameObject>("Payment/CouponReward");
        store.couponRewardPrefab.GetComponent<CouponReward>().rewardPrefab = Resources.Load<GameObject>("Prefabs/CommonReward");

        VIPMonthlyGift monthly = main.vipPrefab.TabsContainer.GiftTab.MonthlyGiftView;
        monthly.ItemPrefab = store.cardPrefab.gameObject;
        monthly.SelectedMark = EmptyChild(monthly.transform, "SelectedMark");
        monthly.MonthCardFadeEffect = EmptyChild(monthly.transform, "MonthCardFadeEffect");
        monthly.MonthCardFadeEffect.AddComponent<Animator>();
        EmptyChild(monthly.MonthCardFadeEffect.transform, "Effect");
        main.vipLevelupPrefab.LeftWingPivot.AddComponent<Animation>();
        main.vipLevelupPrefab.RightWingPivot.AddComponent<Animation>();

        // The hall bar's settings button, on the home screen.
        EmptyChild(main.homePanelPrefab.transform, "btn_setting").AddComponent<SettingButtonResponsor>();
    }

    static GameObject EmptyChild(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }
}
