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
