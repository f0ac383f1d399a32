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
        // The UI camera shows one UI unit a screen pixel, as NGUI's root scale and camera size make it.
        main.rootCamera.cachedCamera.orthographicSize = Screen.height / 2f;
        FillHints(main);
        FillNavigation(main);
        FillGacha(main);
        FillEnhance(main);
        FillBattle(main);
        FillMail(main);
        FillQuests(main);
        FillPayment(main);
        FillDialogs(main);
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
        GachaItemView offer = main.gachaPanelPrefab.gachaItemPrefab;
        offer.costIcon = Parts<UISprite>(offer, "costIcon", 2);
        offer.costAmount = Parts<UILabel>(offer, "costAmount", 2);
        offer.stars = Stars(offer, 5);
        offer.tierRewards = Parts<ExtraReward>(offer.rewardsContainer, "tierReward", 4);
        offer.button.AddComponent<BoxCollider>();
        offer.button.AddComponent<UIImageButton>();
        Under(offer.tierLeft, offer.tierLabel, offer.tierCardName, offer.tierDropRateUp, offer.tierDropRateDown, offer.tierDesc, offer.tierCountDown);
        Under(offer.tierRight, offer.rewardsContainer, offer.extraRewardLabel);
        Under(offer.targetGachaObj, offer.targetCard, offer.targetDescLabel1, offer.targetDescLabel2, offer.targetDescLabel3, offer.changeButton, offer.targetButton);

        CardBrowser browser = main.cardBrowserPrefab;
        browser.gameObject.AddComponent<ScreenAdapter>();
        foreach (Component card in new Component[] { browser.cardPrefab, browser.cardPrefab_ml })
        {
            card.gameObject.AddComponent<UIClicker>();
            card.gameObject.AddComponent<BoxCollider>();
        }
        browser.stars = System.Array.ConvertAll(Stars(browser.go_leftPanel, 10), s => s.gameObject);
        browser.evolveLevel = System.Array.ConvertAll(Parts<UISprite>(browser.go_leftPanel, "evolveLevel", 4), s => s.gameObject);
        browser.comboList = new OTA_UITexture[3];
        for (int i = 0; i < browser.comboList.Length; i++)
        {
            browser.comboList[i] = Part<OTA_UITexture>(Part<UIWidget>(browser, "combo" + i), "icon");
            browser.comboList[i].gameObject.AddComponent<BoxCollider>();
        }
        browser.comboCards = Parts<Card>(browser.comboDetail, "comboCard", 4);
        Under(browser.comboDetail, browser.comboName, browser.comboDesc, browser.comboIcon);
        Under(browser.vipRetryPanel, browser.vipRetryButton, browser.vipRetryCount);
        GachaSummary summary = main.gachaSummaryPrefab;
        Under(summary.vipRetryPanel, summary.vipRetryButton, summary.vipRetryCount);
        // Each summon screen's home button.
        foreach (Component view in new Component[] { main.gachaPanelPrefab, summary, main.targetGachaViewPrefab }) Buttons(view, "btn_home", "OnHomeClick");

        TargetGachaView target = main.targetGachaViewPrefab;
        target.stars = Stars(target, 5);
        FillCardPage(target.cardPage, 2, 4, false);
    }

    /// <summary>
    /// A card page's grid and its templates: the item and the empty slot stand hidden inside the panel they are
    /// copied into, the page icon inside the icon panel; the sort menu offers star, HP, ATK, cost and level;
    /// cards are dragged out of it where the screen takes drops.
    /// </summary>
    static void FillCardPage(UICardPage page, int rows, int columns, bool drag)
    {
        page.enableClickAndDrag = drag;
        page.row = rows;
        page.coloumn = columns;
        page.space = 10;
        page.gameObject.AddComponent<UIPanel>();
        page.pageItemPrefab.transform.parent = page.parentScrollPanel;
        page.pageItemShaderPrefab.transform.parent = page.parentScrollPanel;
        page.pageItemShaderPrefab.gameObject.SetActive(false);
        page.pageIconItemPrefab.transform.parent = page.pageIconPanel;
        Part<UISprite>(page.pageIconItemPrefab, "icon").gameObject.AddComponent<BoxCollider>();
        string[] props = { "star", "HP", "ATK", "cost", "level" };
        page.sortSelector.options = System.Array.ConvertAll(props, p => new SortOptionCfg { prop = p });
        UILabel[] buttons = Parts<UILabel>(page.sortSelector.optionPanel, "option", props.Length);
        page.sortSelector.optionButtons = System.Array.ConvertAll(buttons, b => b.gameObject);
        for (int i = 0; i < props.Length; i++)
        {
            buttons[i].text = props[i];
            buttons[i].gameObject.AddComponent<BoxCollider>();
        }
        page.sortSelector.optionPanel.SetActive(false);
    }

    /// <summary>Puts the parts (components or objects) under parent, as the scene nests them.</summary>
    static void Under(GameObject parent, params Object[] parts)
    {
        foreach (Object part in parts) Of(part).parent = parent.transform;
    }

    static Transform Of(Object o)
    {
        return o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
    }

    static UISprite[] Stars(Object parent, int count)
    {
        UISprite[] stars = Parts<UISprite>(parent, "star", count);
        foreach (UISprite star in stars) star.spriteName = "common_icon_star";
        return stars;
    }

    static T[] Parts<T>(Object parent, string name, int count) where T : Component
    {
        T[] parts = new T[count];
        for (int i = 0; i < count; i++) parts[i] = Part<T>(parent, name + i);
        return parts;
    }

    /// <summary>A child of parent built as the scene builder builds a field of type T, its own fields filled.</summary>
    static T Part<T>(Object parent, string name) where T : Component
    {
        GameObject go = EngineHost.BuildPrefab(typeof(T), name);
        go.transform.parent = Of(parent);
        return go.GetComponent<T>();
    }

    static void FillEnhance(MainContainer main)
    {
        FillCardPage(main.EnhanceViewPrefab.CardPickerPrefab, 2, 4, false);
        Numbers(main.EnhanceViewPrefab.NewCardInfo);
        Numbers(main.EnhanceViewPrefab.BaseCard.info);
        FillCardPage(main.deckEditPrefab.CardPickerPrefab, 2, 4, true);
        CardEvolveView evolve = main.CardEvolvePrefab;
        FillCardPage(evolve.CardPickerPrefab, 2, 4, true);
        foreach (Component c in new Component[] { evolve.ConfirmContent, evolve.ContinueButton, evolve.CancelButton, evolve.ClanAvatar }) c.transform.parent = evolve.ConfirmDialog.transform;
        evolve.BaseCardAdditionContent.transform.parent = evolve.BaseCardAdditionInfo.transform;
        evolve.SacrificeCardAdditionContent.transform.parent = evolve.SacrificeCardAdditionInfo.transform;
        Numbers(evolve.BaseCard.info);
        AniHeroInfo preview = evolve.PreviewPart.AddComponent<AniHeroInfo>();
        preview.lb_HP = EmptyChild(evolve.PreviewPart.transform, "lb_HP").AddComponent<UILabel>();
        preview.lb_ATK = EmptyChild(evolve.PreviewPart.transform, "lb_ATK").AddComponent<UILabel>();
        preview.lb_level = EmptyChild(evolve.PreviewPart.transform, "lb_level").AddComponent<UILabel>();
        Numbers(preview);
        evolve.PreviewPart.AddComponent<BoxCollider>();
        // The card page stands right of the leader, the sacrifice and the preview, where its cards are dragged in.
        EmptyChild(evolve.transform, "__CARD_PAGE_PARENT").transform.localPosition = new Vector3(300f, 0f, 0f);
        evolve.EvolveTrigger.AddComponent<UIImageButton>();
        evolve.CardPickerPrefab.gameObject.AddComponent<ScreenAdapter>();
        UpgradeCardAnimView upgrade = main.upgradeCardAnimPrefab;
        upgrade.cardHolder = new GameObject[3];
        for (int i = 0; i < 3; i++) upgrade.cardHolder[i] = EmptyChild(upgrade.transform, "cardHolder" + i);
    }

    /// <summary>The running numbers a card preview's HP and ATK labels carry.</summary>
    static void Numbers(AniHeroInfo info)
    {
        foreach (UILabel label in new[] { info.lb_HP, info.lb_ATK })
        {
            label.gameObject.AddComponent<JumpingNumber>().lb_number = label;
        }
    }

    static void FillBattle(MainContainer main)
    {
        GuildBossResultGroupView group = (GuildBossResultGroupView)Prefab(typeof(GuildBossResultGroupView));
        group.memberList.itemPrefab = (GuildBossResultMemberView)Prefab(typeof(GuildBossResultMemberView));
        main.guildBossResultPrefab.groupList.itemPrefab = group;
        Forces(main.bossFightingPrefab, typeof(BossForce));
        Forces(main.playerFightingPrefab, typeof(EnemyForce));
        GuildBossView boss = main.guildBossPrefab;
        boss.lb_bossName = Part<UILabel>(boss.go_boss, "lb_bossName");
        boss.lb_bossHP = Part<UILabel>(boss.go_boss, "lb_bossHP");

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

        // The use-item prompt's buy button holds its label and the cost.
        UseItemPromptView prompt = main.useItemPromptPrefab;
        Under(prompt.btn_buy, prompt.lb_buy, prompt.lb_cost);
        // Each AP/BP bar's countdown stands inside the object that shows or hides it.
        foreach (ABP bar in new[] { main.apBp, main.homePanelPrefab.aBP })
        {
            Under(bar.countdown_ap_obj, bar.countdown_ap);
            Under(bar.countdown_bp_obj, bar.countdown_bp);
        }
    }

    /// <summary>A prefab of its own, built from its root component type.</summary>
    static Component Prefab(System.Type type)
    {
        return EngineHost.BuildPrefab(type, type.Name).GetComponent(type);
    }

    /// <summary>A battle screen's own army (host) and opponent (guest), held inside the screen.</summary>
    static void Forces(BaseFighting view, System.Type guest)
    {
        view.host = (BaseForce)Prefab(typeof(ArmyForce));
        view.guest = (BaseForce)Prefab(guest);
        view.host.transform.parent = view.transform;
        view.guest.transform.parent = view.transform;
    }

    static GameObject ComboTeam(Component view, string name, OTA_UITexture[] icons, int team)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = view.transform;
        for (int j = 0; j < 4; j++)
        {
            icons[team * 4 + j] = Part<OTA_UITexture>(go, "combo" + j);
        }
        return go;
    }

    static void FillMail(MainContainer main)
    {
        // The attachments tab's list, its row and the row's reward icon.
        EngineHost.RegisterPrefab("Prefabs/AttachmentListView", typeof(AttachmentsListView));
        AttachmentsListView list = ((GameObject)Resources.Load("Prefabs/AttachmentListView")).GetComponent<AttachmentsListView>();
        AttachmentItemView row = (AttachmentItemView)Prefab(typeof(AttachmentItemView));
        row.ItemPrefab = Prefab(typeof(CommonReward)).gameObject;
        row.HighlightForNew = new GameObject("HighlightForNew");
        row.HighlightForNew.transform.parent = row.transform;
        list.ItemPrefab = row.gameObject;
        list.ClipPanel.gameObject.AddComponent<UIDraggablePanel>();
        list.ClipPanel.clipRange = new Vector4(0, 0, 640, 560);
        list.ItemsRootObj = new GameObject("ItemsRootObj");
        list.ItemsRootObj.transform.parent = list.ClipPanel.transform;
        main.inboxPanelPrefab.noMail.AddComponent<UILabel>().text = "No mail";
        // A row's header bolds unread mail; a row's check mark shows only once it is checked.
        main.inboxPanelPrefab.msgItemPrefab.comp_header.InboxEffect = true;
        main.inboxPanelPrefab.msgItemPrefab.mChecker.sp_checked.gameObject.SetActive(false);
        main.inboxPanelPrefab.blackListItemPrefab.mChecker.sp_checked.gameObject.SetActive(false);
        // The inbox button with its unread badge, on the home screen.
        Button(Part<InboxButtonResponsor>(main.homePanelPrefab, "InboxButton"), "OnInboxButtonClick");
        // The inbox's tabs (messages and attachments have their checkboxes), compose and home; its footer's buttons; a blacklist row's unblock.
        InboxPanelView inbox = main.inboxPanelPrefab;
        Button(inbox.cb_default, "OnInboxClick", inbox);
        Button(inbox.AttachmentButton, "OnAttachmentClick", inbox);
        Buttons(inbox, "btn_sent", "OnSentClick", "btn_blacklist", "OnBlacklistClick", "btn_notices", "OnNotificationsClick", "btn_compose", "OnComposeClick", "btn_home", "OnHomeClick");
        Button(inbox.footer.btn_delete, "OnDeleteClick", inbox);
        Button(inbox.footer.btn_block, "OnBlockClick", inbox);
        Button(inbox.footer.btn_unblock, "OnUnBlockClick", inbox);
        Buttons(inbox.blackListItemPrefab, "btn_unblock", "OnUnblockClick");
        // The compose form's fields are inputs over their labels; the recipient's shows its default text.
        ComposeMailView compose = main.composeMailPrefab;
        compose.lb_sendTo.text = "To:";
        foreach (UILabel label in new[] { compose.lb_sendTo, compose.lb_subject, compose.lb_body }) label.gameObject.AddComponent<UIInput>().label = label;
        Button(compose.btn_send, "OnSendClick", compose);
        Buttons(compose, "btn_cancel", "OnCancelClick");
        // The read screen's buttons, and its three for a notice's actions, each with its label.
        ReadMailView read = main.readMailPrefab;
        Buttons(read, "btn_close", "OnCloseClick", "btn_delete", "OnDeleteClick");
        Button(read.btn_reply.transform, "OnReplyClick", read);
        Button(read.btn_block.transform, "OnBlockClick", read);
        Button(read.btn_unblock.transform, "OnUnblockClick", read);
        read.btn_actions = new GameObject[3];
        for (int i = 0; i < read.btn_actions.Length; i++)
        {
            read.btn_actions[i] = EmptyChild(read.transform, "btn_action" + i);
            Part<UILabel>(read.btn_actions[i], "label");
            Button(read.btn_actions[i].transform, "OnAction" + i + "Click", read);
        }
    }

    /// <summary>
    /// The achievement screen's prefab; the daily quest screen's mission tabs (five and the help tab),
    /// their sprites and its three reward slots; its buttons and help page.
    /// </summary>
    static void FillQuests(MainContainer main)
    {
        EngineHost.RegisterPrefab("Prefabs/Achievement/AchievementView", typeof(AchievementView));
        DailyQuestView daily = main.DailyQuestViewPrefab;
        daily.tagCheckboxes = new UICheckbox[6];
        daily.tagSprites = new UISprite[5];
        for (int i = 0; i < daily.tagCheckboxes.Length; i++)
        {
            daily.tagCheckboxes[i] = Part<UICheckbox>(daily, "tab" + i);
            daily.tagCheckboxes[i].gameObject.AddComponent<DailyQuestCheckbox>().tabIndex = i;
            daily.tagCheckboxes[i].radioButtonRoot = daily.transform;
            daily.tagCheckboxes[i].gameObject.AddComponent<BoxCollider>();
            if (i < daily.tagSprites.Length) daily.tagSprites[i] = Part<UISprite>(daily.tagCheckboxes[i], "sprite");
        }
        daily.m_commonRewards = new CommonReward[3];
        for (int i = 0; i < daily.m_commonRewards.Length; i++) daily.m_commonRewards[i] = Part<CommonReward>(daily.m_missionView.transform, "reward" + i);
        Button(daily.m_claimButton, "onClaim", daily);
        Button(daily.m_refreshButton, "onRefresh", daily);
        Buttons(daily, "btn_close", "onClose", "btn_buy", "onBuy");
        // The help tab, the last, shows the help page with its picture and text.
        PrivetorUtilities.Utils.BindButtonClickEvent(daily.tagCheckboxes[5].gameObject, "onHelp", daily.gameObject);
        Under(daily.m_helpView, daily.m_helpTexture, daily.m_helpLabel);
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
        CouponReward coupon = (CouponReward)Prefab(typeof(CouponReward));
        coupon.rewardPrefab = Prefab(typeof(CommonReward)).gameObject;
        store.couponRewardPrefab = coupon.gameObject;

        VIPMonthlyGift monthly = main.vipPrefab.TabsContainer.GiftTab.MonthlyGiftView;
        monthly.ItemPrefab = store.cardPrefab.gameObject;
        monthly.SelectedMark = EmptyChild(monthly.transform, "SelectedMark");
        monthly.MonthCardFadeEffect = EmptyChild(monthly.transform, "MonthCardFadeEffect");
        monthly.MonthCardFadeEffect.AddComponent<Animator>();
        EmptyChild(monthly.MonthCardFadeEffect.transform, "Effect");
        main.vipLevelupPrefab.LeftWingPivot.AddComponent<Animation>();
        main.vipLevelupPrefab.RightWingPivot.AddComponent<Animation>();

        // The hall bar's settings button, on the home screen.
        Button(EmptyChild(main.homePanelPrefab.transform, "btn_setting").AddComponent<SettingButtonResponsor>(), "OnSettingButtonClick");
        // The player-info button beside it.
        Button(EmptyChild(main.homePanelPrefab.transform, "btn_playerInfo").AddComponent<PlayerInfoButtonResponsor>(), "OnPlayerInfoButtonClick");
    }

    static GameObject EmptyChild(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// The confirm dialog sits in front of the screens; its mask, just behind its buttons, covers the
    /// screen, and each button holds its label. The app-rating dialog's text and its three buttons.
    /// </summary>
    static void FillDialogs(MainContainer main)
    {
        ConfirmDialogView dialog = main.confirmDialogPrefab;
        dialog.transform.localPosition = new Vector3(0f, 0f, -100f);
        dialog.mask.AddComponent<UISprite>().spriteName = "mask";
        dialog.mask.AddComponent<BoxCollider>().size = new Vector3(Screen.width, Screen.height, 0f);
        dialog.mask.transform.localPosition = new Vector3(0f, 0f, 1f);
        Under(dialog.btn_ok, dialog.lb_ok);
        Under(dialog.btn_cancel, dialog.lb_cancel);

        AppIRater rater = main.appIRaterPrefab;
        EmptyChild(rater.transform, "lb_desc").AddComponent<UILabel>().text = "Enjoying the game? Please rate it!";
        string[] buttons = { "OnRateNow", "Rate now", "OnRemindLater", "Remind me later", "OnNoThanks", "No, thanks" };
        for (int i = 0; i < buttons.Length; i += 2)
        {
            GameObject button = EmptyChild(rater.transform, "btn_" + buttons[i].Substring(2));
            button.AddComponent<UILabel>().text = buttons[i + 1];
            Button(button.transform, buttons[i], rater);
        }
    }

    /// <summary>New buttons inside the view, given as pairs of name and handler, each tap sent to the view's handler.</summary>
    static void Buttons(Component view, params string[] namesAndHandlers)
    {
        for (int i = 0; i < namesAndHandlers.Length; i += 2) Button(EmptyChild(view.transform, namesAndHandlers[i]).transform, namesAndHandlers[i + 1], view);
    }

    /// <summary>A button as its prefab holds it: a collider, and its tap sent to the handler of the target (itself by default).</summary>
    static void Button(Component button, string handler, Component target = null)
    {
        button.gameObject.AddComponent<BoxCollider>();
        PrivetorUtilities.Utils.BindButtonClickEvent(button.gameObject, handler, (target ?? button).gameObject);
    }
}
