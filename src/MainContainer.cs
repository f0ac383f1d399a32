/*
 * Acts as the scene-root controller for the UI. Awake publishes this component as the static
 * _instance that every static helper goes through. Start initialises the application facade and
 * runs InitPrefabs, which creates each panel prefab one frame apart, registers it under a module
 * key, and then hands over to RunMainScene; after that, showPanel switches modules by key. Touch
 * input is gated by enabling rootCamera, a switch shared by the connecting spinner, screen fades,
 * map loading and delayed touch toggles. ShowConnecting records pending retry callbacks with a
 * start time, and Update turns each expired one into a retry confirmation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrivetorLab.Core;
using PrivetorLab.Sys;

/// <summary>
/// Main container.
/// </summary>
public class MainContainer : MonoBehaviour, IActionHandler
{
    /// <summary>
    /// Seconds a pending retry callback may wait before Update shows its retry dialog. It is
    /// measured with Time.realtimeSinceStartup, so it keeps counting while timeScale is zero.
    /// </summary>
    private const float ConnectingTimeOut = 20; // 20s
    /// <summary>
    /// Used instead of ConnectingTimeOut when the request args carry action "GameService.upgrade".
    /// </summary>
    private const float LongestTimeOut = 2*60; // 2min
    /// <summary>
    /// Action type strings passed to actionHandler. AC_SECOND_TICK, AC_SYNC_TIME, AC_PAUSE and
    /// AC_TOUCH_ENABLED are sent by methods further down.
    /// </summary>
    public const string AC_SECOND_TICK = "ac_second_tick";
    public const string AC_SYNC_TIME = "ac_sync_time";
    public const string AC_FATAL_ERROR = "ac_fatal_error";
    public const string AC_PAUSE = "ac_pause";
    public const string AC_TOUCH_ENABLED = "ac_touch_enabled";
    public FacebookSNSAgent facebookSNSAgent;
    public Camera mCamera;
    /// <summary>
    /// Path of the texture currently in background, or null. SetBackground compares new paths
    /// against it to decide whether to unload first; SetOTABackground and Awake also write it.
    /// </summary>
    public static string lastBGPath = null;
    public UITexture background;
	/// <summary>
	/// Hidden in Awake and afterwards switched only through ActiveApBp.
	/// </summary>
	public ABP apBp;
	/// <summary>
	/// Spinner object switched by ShowConnecting and hidden again by Update when a retry callback
	/// times out.
	/// </summary>
	public GameObject connectingObj;
    /// <summary>
    /// Pairs a pending retry callback's start time (Time.realtimeSinceStartup) with the request
    /// args that Update checks to choose the timeout.
    /// </summary>
    private class CollectObj
    {
        public float timestamp;
        public IDictionary<string, string> args;
        public CollectObj(float _t, IDictionary<string, string> _dic)
        {
            this.timestamp = _t;
            this.args = _dic;
        }
    }
    /// <summary>
    /// Pending retry callbacks keyed by delegate, created in Awake. C# delegates compare equal when
    /// target and method match, so two delegate instances for the same method on the same object
    /// count as one key.
    /// </summary>
    private static Dictionary<ConfirmationVO.ConfirmCallback, CollectObj> retryCallBack_;
    /// <summary>
    /// When true, ShowConnecting still tracks callbacks but leaves the spinner and rootCamera
    /// alone. loadingCleared and Awake reset it to false.
    /// </summary>
    public static bool ignoreConnecting;

    /// <summary>
    /// Returns false without touching the UI when asked to show a callback that is already pending,
    /// or to hide one that is not. Example: two show calls with the same callback give true then
    /// false. A null callback skips the bookkeeping entirely. Relies on Awake having created
    /// retryCallBack_ and set _instance.
    /// </summary>
    public static bool ShowConnecting(bool bShow, ConfirmationVO.ConfirmCallback retryCallBack = null, IDictionary<string, string> args = null)
    {
        // Bookkeeping runs before the ignoreConnecting check, so Update still times out callbacks
        // registered while the spinner is suppressed.
        if (retryCallBack != null)
        {
            if (bShow)
            {
                if (retryCallBack_.ContainsKey(retryCallBack))
                {
                    return false;
                }
                retryCallBack_.Add(retryCallBack, new CollectObj(Time.realtimeSinceStartup, args));
            }
            else
            {
                if (!retryCallBack_.ContainsKey(retryCallBack))
                {
                    return false;
                }
                retryCallBack_.Remove(retryCallBack);
            }
        }
        if (ignoreConnecting)
        {
            return true;
        }
        _instance.connectingObj.SetActive(bShow);
        // While the spinner is showing, touch is off. On hide, touch comes back only if
        // enableTouch has not been cleared by disableTouch or DisableTouch.
        _instance.rootCamera.enabled = _instance.enableTouch ? !bShow : false;
        return true;
    }
    /// <summary>
    /// Set in Awake. Every static helper dereferences it, so those helpers must not be called
    /// before this component has awoken.
    /// </summary>
    public static MainContainer _instance = null;
	/// <summary>
	/// Its enabled flag is the single switch for UI input; each touch toggle in this class writes
	/// it.
	/// </summary>
	public UICamera rootCamera;
    /// <summary>
    /// Read by enableTouchWithDealy when a delayed Invoke fires. True means touch is re-enabled at
    /// that moment, false means it is disabled.
    /// </summary>
    private bool delayEnable = false;
	/// <summary>
	/// Used by ShowHintMsg as a ring of five slots. Indices are taken modulo 5, so the array needs
	/// at least five labels.
	/// </summary>
	public UILabel[] hintMsg;
	/// <summary>
	/// nextHintIndex is the slot the next message will use; currHintCount is how many earlier slots
	/// are still visible behind it.
	/// </summary>
	private int nextHintIndex = 0;
	private int currHintCount = 0;
	public UIRoot UIRoot;
	//底板，所有picture只能作为chile节点绑在其下面
	public UIPanel RootPanel;

    /// <summary>
    /// Most ...Prefab fields are templates paired with an instance field that InitPrefabs fills. An
    /// instance stays null until that coroutine reaches it, and for the two old/new variant pairs
    /// only one side is ever created.
    /// </summary>
    public KBChatPanel chatPanelPrefab;
    public KBChatPanel chatPanel;

	public HomePanelView homePanelPrefab;
	public HomePanelView homePanel;
	public GachaPanelView gachaPanelPrefab;
	public GachaPanelView gachaPanel;
    public QuestPanelView questPanelPrefab;
    public QuestPanelView questPanel;
    public PVPResultViewNew pvpResultPrefab;
    public PVPResultViewNew pvpResultView;
    public EvolveHomeView evolveHomePrefab;
    public EvolveHomeView evolveHomeView;
    public EvolveSellView evolveSellPrefab;
    public EvolveSellView evolveSellView;

    public SellCardView sellCardPrefab;
    public SellCardView sellCardView;

    public CardEvolveView CardEvolvePrefab;
    public CardEvolveView CardEvolveView;

    public EvolveResultView evolveResultPrefab;
    public EvolveResultView evolveResultView;
    public BeginnerOfferView beginnerPrefab;
	public BeginnerOfferView beginnerView;
    public KIDReLogin kidReloginPrefab;
    public KIDReLogin kidRelogin;
    public KIDView kidPrefab;
    public KIDView kidView;
    public QuestingView questingPrefab;
	public QuestingView questingPanel;
    public ShopView shopPrefab;
    public ShopView shopPanel;
	public PaymentPanelView paymentPrefab;
	public PaymentPanelView paymentPanel;
    public GachaSummary gachaSummaryPrefab;
    public GachaSummary gachaSummary;
	public GachaAniView gachaAniPanel;
	public GachaAniView gachaAniPrefab;
    public BossListPanelView bossListPrefab;
    public BossListPanelView bossListPanel;
    public DeckManagerPanelView deckManagerPrefab;
    public DeckManagerPanelView deckManagerPanel;
    public MergePanelView mergePanelPrefab;
    public MergePanelView mergePanel;
    public EnhanceView EnhanceViewPrefab;
    public EnhanceView EnhanceViewObj;
    public SettingView settingViewPrefab;
    public SettingView settingView;
    public SettingSignUpView settingSignUpViewPrefab;
    public SettingSignUpView settingSignUpView;
	public BossFightingPanelView bossFightingPrefab;
	public BossFightingPanelView bossFightingPanel;
	public CardBrowser cardBrowserPrefab;
	public CardBrowser cardBrowserPanel;
	public DeckEditPanelView deckEditPrefab;
	public DeckEditPanelView deckEditPanel;
    public NewDeckEditPanelView newDeckEditPanelView;
    public NewDeckEditPanelView newDeckEditPanelViewPrefab;
    public CardMergeResultView cardMergeResultPrefab;
    public CardMergeResultView cardMergeResultPanel;
    public GetNewCardView getNewCardPrefab;
    public GetNewCardView getNewCardPanel;
	public FTEContextView ftePrefab;
	public FTEContextView ftePanel;
	public FactionView factionPrefab;
	public FactionView factionPanel;
	public FactionDescView factionDescPrefab;
	public FactionDescView factionDescPanel;
	public StoryBoardView storyBoardPrefab;
	public StoryBoardView storyBoardPanel;
	public UseItemPromptView useItemPromptPrefab;
	public UseItemPromptView useItemPromptPanel;
	public ConfirmDialogView confirmDialogPrefab;
	public ConfirmDialogView confirmDialogPanel;
	public PlayerInfoView playerInfoPrefab;
	public PlayerInfoView playerInfoPanel;
	public SingleInputView singleInputPrefab;
	public SingleInputView singleInputPanel;
	public ToolBarPanelView toolBarPanel;
	public UISlicedSprite screenMask;
    public CardDetailView cardDetailPrefab;
    public CardDetailView cardDetailPanel;
    public LevelUpAnimView levelUpAnimPrebab;
    public LevelUpAnimView levelUpAnimPanel;
    public PointDispatchView pointDispatchPrefab;
    public PointDispatchView pointDispatchPanel;
   	public PointDispatchView pointDispatchPopUpPrefab;
    public PointDispatchView pointDispatchPopUpPanel;

	public GiftBoxView giftBoxPrefab;
	public GiftBoxView giftBoxPanel;
	public PvEResult pvEResultPrefab;
	public PvEResult pvEResultPanel;
	public PlayerFightingPanelView playerFightingPrefab;
	public PlayerFightingPanelView playerFightingPanel;
	public UpgradeCardAnimView upgradeCardAnimPrefab;
	public UpgradeCardAnimView upgradeCardAnimPanel;

	public VersusAnimView versusAnimPrefab;
	public VersusAnimView versusAnimPanel;
    public OTADownloadingView otaDownloadingPrefab;
    public OTADownloadingView otaDownloadingPanel;

	public ArenaLobby arenaLobbyPrefab;
	public ArenaLobby arenaLobby;

	public SmallArenaView smallArenaPrefab;
	public SmallArenaView smallArenaView;

	public HelpView helpViewPrefab;
	public HelpView helpView;
    public SettingLangView settingLangPrefab;
    public SettingLangView settingLangView;
    public AppIRater appIRaterPrefab;
    public AppIRater appIRaterView;
	public LoginRewardView loginRewardPrefab;
	public LoginRewardView loginRewardView;
    public EventCenterPanel eventCenterPrefab;
    public EventCenterPanel eventCenterView;
    public UserBanDialogView userBanDialogPrefab;
    public UserBanDialogView userBanDialog;
    
    public MiniGameView miniGamePrefab;
    public MiniGameView miniGameView;

	public InboxPanelView inboxPanelPrefab;
	public InboxPanelView inboxPanelView;
	public ComposeMailView composeMailPrefab;
	public ComposeMailView composeMailView;
	public ReadMailView readMailPrefab;
	public ReadMailView readMailView;
	public ReadAttachMent readAttachMentPrefab;
	public ReadAttachMent readAttachMent;

	public GuildGateView 	guildGatePrefab;
	public GuildGateView 	guildGateView;
	public GuildJoinView 	guildJoinPrefab;
	public GuildJoinView 	guildJoinView;
	public GuildCreateView 	guildCreatePrefab;
	public GuildCreateView 	guildCreateView;
	public GuildMainView 	guildMainPrefab;
	public GuildMainView 	guildMainView;
	public GuildEditCrestView 	guildEditCrestPrefab;
	public GuildEditCrestView 	guildEditCrestView;
    public GuildBossView guildBossPrefab;
    public GuildBossView guildBossView;
    public GuildBossResultView guildBossResultPrefab;
    public GuildBossResultView guildBossResultView;

    public ChestGiftView chestGiftView;
    public ChestGiftView chestGiftViewPrefab;
    public CommonInfoView commonInfoView;
    public CommonInfoView commonInfoViewPrefab;

    public CastleWorldMapView castleWorldMapView;
    public CastleWorldMapView castleWorldMapPrefab;
    public CastleMarchingView castleMarchingView;
    public CastleMarchingView castleMarchingPrefab;
    public CastleEnterStateView castleEnterStateView;
    public CastleEnterStateView castleEnterStateViewPrefab;
   	public CastleSelectDifficultView castleSelectDifficultView;
    public CastleSelectDifficultView castleSelectDifficultViewPrefab;
    public CastleBossView castleBossView;
    public CastleBossView castleBossViewPrefab;
    public CastleStory CastleStoryViewPrefab;
    public CastleStory CastleStoryViewObj;
    public OfferToolView OfferToolViewPrefab;
    public OfferToolView OfferToolViewObj;
    public BuyMultiItemView buyMultiItemPrefab;
    public BuyMultiItemView buyMultiItemPanel;

    public TierGachaRewardDialog CityEventScoreRewardPrefab;
    /// <summary>
    /// Created lazily on the first DoShowCityEventScoreReward call and reused afterwards.
    /// </summary>
    TierGachaRewardDialog CityEventScoreRewardDialog;

    /// <summary>
    /// ShowGoogleQuestToast creates a new instance from this on every call.
    /// </summary>
    public GoogleQuestToast toastPrefab;

    public InventoryView InventoryViewPrefab;
    public InventoryView InventoryViewObj;

    public InventoryGlobalView InventoryGlobalViewPrefab;
    public InventoryGlobalView InventoryGlobalViewObj;

    public FriendRewardsView FriendRewardsViewPrefab;
    public FriendRewardsView FriendRewardsViewObj;

    public FriendRewardsIntroduceView FriendRewardsIntroduceViewPrefab;
    public FriendRewardsIntroduceView FriendRewardsIntroduceViewObj;

    public SubscriptionRewardView SubscriptionRewardViewPrefab;
    public SubscriptionRewardView SubscriptionRewardViewObj;

    /// <summary>
    /// ShowToSView creates a fresh instance from this each time it is called.
    /// </summary>
    public TOSView TosViewPrefab;

    public InterstitialAdsView InterstitialAdsViewPrefab;
    public InterstitialAdsView InterstitialAdsViewObj;

    public OTATextureDialogView OTATextureDialogViewPrefab;
    public OTATextureDialogView OTATextureDialogViewObj;

    public TargetGachaView targetGachaViewPrefab;
    public TargetGachaView targetGachaViewObj;

    public DailyQuestView DailyQuestViewPrefab;
    public DailyQuestView DailyQuestViewObj;

    public VIPMainPage vipPrefab;
    public VIPMainPage vipObj;

    public VIPLevelUpAnimView vipLevelupPrefab;
    public VIPLevelUpAnimView vipLevelupObj;

    /// <summary>
    /// Debug overlay label: shown only when FPSDisplay.showFPSInDebug is set at Start, and filled
    /// by _AddLog.
    /// </summary>
    public UILabel DeviceLog;
    public GameObject popup;

    #region for flash backgorund color
    /// <summary>
    /// Added on demand by the fade methods and destroyed by DestoryCameraFade, so it is null
    /// between fades.
    /// </summary>
    private CameraFade cf;
    /// <summary>
    /// True from the start of a fade-in until a fade-out begins. ScreenFadeOut uses it to run only
    /// once per fade-in.
    /// </summary>
    private bool bDark = false;
    /// <summary>
    /// Fade endpoints: fully transparent black and fully opaque black.
    /// </summary>
    private Color trans = new Color(0f, 0f, 0f, 0f);
    private Color opacity = new Color(0f, 0f, 0f, 1f);
    #endregion

    /// <summary>
    /// Screens the fade in.
    /// </summary>
    /// <returns>The fade in.</returns>
    /// <param name="time">Time.</param>
    public IEnumerator ScreenFadeIn(float time)
    {
        // Touch goes off first and comes back only in DestoryCameraFade, after a fade-out has
        // finished.
        DisableTouch(true);
        if (cf == null)
        {
            cf = gameObject.AddComponent<CameraFade>();
        }
        cf.SetScreenOverlayColor(trans);
        cf.StartFade(opacity, time);
        bDark = true;

        // A safety fade-out is scheduled in case no caller fades out. Example: time 0.5 schedules
        // AutoFadeOut after 1.5 s; time 0 or less uses 3 s.
        float recoverTime = time > 0f ? 3f * time : 3.0f;
        // Invoke looks the method up by its string name, so renaming AutoFadeOut breaks this
        // without a compile error.
        Invoke("AutoFadeOut", recoverTime);

        yield return null;
    }

    /// <summary>
    /// Automs the fade out.
    /// </summary>
    public void AutoFadeOut()
    {
        // Starts a 0.1 s fade-out by coroutine name. If a fade-out already ran, ScreenFadeOut
        // returns at once because bDark is false.
        StartCoroutine("ScreenFadeOut", 0.1f);
    }

    /// <summary>
    /// Screens the fade out.
    /// </summary>
    /// <returns>The fade out.</returns>
    /// <param name="time">Time.</param>
    public IEnumerator ScreenFadeOut(float time)
    {
        // Clearing bDark first makes a second fade-out, such as the scheduled AutoFadeOut after
        // FadeInAndOut, exit without fading again.
        if (!bDark) yield break;
        bDark = false;
        if (cf == null)
        {
            cf = gameObject.AddComponent<CameraFade>();
        }
        cf.SetScreenOverlayColor(opacity);
        cf.StartFade(trans, time);
        yield return null;

        // Removes the overlay and restores touch once the fade has had time to finish.
        Invoke("DestoryCameraFade", time);
    }

    #region 供其他模块调用的显示背景的方法

    /// <summary>
    /// Fadeins the fade out.
    /// </summary>
    /// <returns>The fade out.</returns>
    /// <param name="durTime">Dur time.</param>
    public System.Collections.IEnumerator FadeInAndOut(float durTime)
    {
        // Fades to black, holds for durTime, then fades back over durTime; touch is off from the
        // start until the fade-out completes. The AutoFadeOut that ScreenFadeIn schedules finds
        // bDark already false and does nothing.
        StartCoroutine("ScreenFadeIn", durTime);
        yield return new WaitForSeconds(durTime);
        StartCoroutine("ScreenFadeOut", durTime);

        yield return null;
    }

    /// <summary>
    /// Last step of every fade-out: drops the CameraFade component and re-enables touch through
    /// DisableTouch(false).
    /// </summary>
    private void DestoryCameraFade()
    {
        if (cf != null)
        {
            Destroy(cf);
        }
        DisableTouch(false);
    }

    # endregion
    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        // Resets the static state on each new instance, so statics left over from a previous
        // instance do not leak into this one.
        ignoreConnecting = false;
        _instance = this;
        lastBGPath = null;
        retryCallBack_ = new Dictionary<ConfirmationVO.ConfirmCallback, CollectObj>();
        // Creating the retry dictionary here is what lets ShowConnecting and Update run. Update
        // returns early while it is null.
        apBp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each call instantiates a new terms view under RootPanel at the origin with unit scale.
    /// Nothing here tracks or removes earlier instances.
    /// </summary>
    public void ShowToSView()
    {
        TOSView view = Instantiate(TosViewPrefab) as TOSView;
        view.gameObject.transform.parent = RootPanel.transform;
        view.gameObject.transform.localPosition = Vector3.zero;
        view.gameObject.transform.localScale = Vector3.one;
        view.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Registers the log callback and makes this the action handler of KSysMgr while enabled.
    /// OnDisable undoes both.
    /// </summary>
    private void OnEnable() {
        Application.RegisterLogCallbackThreaded(HandleLog);
        KSysMgr.getInstance().setAcitionHandler(this);
    }

    /// <summary>
    /// Passing null clears both registrations so no callbacks reach a disabled component.
    /// </summary>
    private void OnDisable() {
        Application.RegisterLogCallbackThreaded(null);
        KSysMgr.getInstance().setAcitionHandler(null);
    }

    private void HandleLog(string logString, string stackTrace, LogType type) {
        if (type == LogType.Error || type == LogType.Exception) {
            string level = "501";
            if (type == LogType.Exception) level = "100";
        }
    }

	/// <summary>
	/// Newly instantiated panels start hidden under RootPanel at x=y=0 and unit scale. With keepZ
	/// the prefab's own local z is kept, otherwise z becomes 0.
	/// </summary>
	private void initPanel(MonoBehaviour obj, string moduleName, bool keepZ=false)
	{
        float z = 0;
        if (keepZ)
        {
            z = obj.transform.localPosition.z;
        }
		obj.gameObject.SetActive(false);
        
		obj.transform.parent = RootPanel.transform;
        obj.transform.localPosition = new Vector3(0, 0, z);
		obj.transform.localScale = new Vector3(1, 1, 1);
		// Dictionary.Add throws ArgumentException for a repeated key, so every module name passed
		// here must be unique.
		panelMap.Add (moduleName, obj.gameObject);
	}

    /// <summary>
    /// Module key to panel object, filled by initPanel during InitPrefabs and read by showPanel.
    /// </summary>
    private Dictionary<string, GameObject> panelMap = new Dictionary<string, GameObject>();

	/// <summary>
	/// Activates only the panel whose key equals moduleName and deactivates all others. An unknown
	/// key hides every registered panel. The moduleSwitched notification is sent afterwards in
	/// either case.
	/// </summary>
	public void showPanel (string moduleName)
	{
		foreach(KeyValuePair<string, GameObject> p in panelMap) 
		{
			p.Value.SetActive(p.Key == moduleName);
		}

        ApplicationFacade.Instance.SendNotification("moduleSwitched", moduleName);
	}

    /// <summary>
    /// 显示Ota资源版的背景图
    /// </summary>
    public static void SetOTABackground(string resName, bool bNeedShow = true)
    {
        HDebug.Log("background, resName = " + resName + "\n");
        // Acts only when the background object carries an OTA_UITexture component; otherwise the
        // call has no effect and lastBGPath is unchanged.
        OTA_UITexture ot = _instance.background.gameObject.GetComponent<OTA_UITexture>();
        if (ot != null)
        {
            lastBGPath = resName;
            ot.SetMainBackgroundRes(resName, bNeedShow);
            ot.gameObject.SetActive(bNeedShow);
        }
    }

    public static void SetBackground(string path = null)
    {
        HDebug.Log("background, path =  " + path + "\n");
        UITexture bg = _instance.background;
        // A null or empty path unloads and hides the background and forgets lastBGPath.
        if (string.IsNullOrEmpty(path))
        {
            TextureHelper.UnloadTexture(bg);
            bg.gameObject.SetActive(false);
            bg = null;
            MainContainer.lastBGPath = null;
        }
        else
        {
            bg.gameObject.SetActive(true);

            // When the same path is set again, the old texture is not unloaded before SetTexture
            // reloads it.
            if (path == lastBGPath)
            {
            }
            else
            {
                TextureHelper.UnloadTexture(bg);
            }
            MainContainer.lastBGPath = path;
            PrivetorUtilities.Utils.SetTexture(bg, path, false, false);
            // The background's depth is set to 2 each time a texture is applied.
            bg.depth = 2;
        }
    }

	public static void ActiveApBp(bool bShow)
	{
		_instance.apBp.gameObject.SetActive(bShow);
	}

    /// <summary>
    /// Does nothing when mCamera is not assigned.
    /// </summary>
    public static void SetCameraClearFlags(CameraClearFlags clearFlag)
    {
        Camera c = _instance.mCamera;
        if (c != null)
        {
            c.clearFlags = clearFlag;
        }
    }

    /// <summary>
    /// Only mCamera is disabled; rootCamera, and with it touch, is left as it is. Calls made before
    /// Awake are ignored.
    /// </summary>
    public static void HideAll()
    {
        if (_instance != null)
        {
            _instance.mCamera.enabled = false;
        }
    }

	/// <summary>
	/// Shared by all ShowScreenMask callers. The most recent call's callback and close-on-tap flag
	/// replace earlier ones.
	/// </summary>
	private static TimeoutDelegate mCloseMaskJob;
	private static bool mBCloseOnTap = false;
    /// <param name="bShowMenu">默认显示在3d场景之上， 若要遮住Menu， true</param>
    /// <param name="bCloseOnTap">Touch Mask关闭开关</param>
    /// <param name="OnCloseJob">触摸Mask后的回调方法</param>
    /// <param name="CoveredByObj">我想被谁遮住</param>
	public static void ShowScreenMask(bool bShow, bool bShowMenu = false, bool bCloseOnTap = false, TimeoutDelegate OnCloseJob = null, GameObject CoveredByObj = null, float defaultAlpha = 0.6f)
	{
		// These are stored even when bShow is false, so hiding the mask also clears any pending
		// tap callback unless one is passed again.
		mBCloseOnTap = bCloseOnTap;
		mCloseMaskJob = OnCloseJob;

		UISlicedSprite mask = _instance.screenMask;
		if (mask != null)
		{
			mask.gameObject.SetActive(bShow);
            // Alpha is reset on every call, hide included.
            mask.alpha = defaultAlpha;
			if (bShow)
			{
				if (bShowMenu) {
					Vector3 maskPosition = mask.gameObject.transform.localPosition;
					
					if (CoveredByObj != null)
					{
						// Takes the world z of CoveredByObj and converts it into the mask parent's
						// local space. The mask then sits 0.5 units lower in z. Example: a
						// converted z of -100 gives a mask z of -100.5.
						Vector3 CoveredPosition = new Vector3(0, 0, CoveredByObj.transform.position.z);
						CoveredPosition = mask.gameObject.transform.parent.worldToLocalMatrix.MultiplyPoint(CoveredPosition);
						maskPosition.z = (CoveredPosition.z - 0.5f);
					}
					else
					{
						// Default local z when the mask should also cover the menu.
						maskPosition.z = -90;
					}

					mask.gameObject.transform.localPosition = maskPosition;
				} else {
					Vector3 maskPosition = mask.gameObject.transform.localPosition;
					
					if (CoveredByObj != null)
					{
						Vector3 CoveredPosition = new Vector3(0, 0, CoveredByObj.transform.position.z);
						CoveredPosition = mask.gameObject.transform.parent.worldToLocalMatrix.MultiplyPoint(CoveredPosition);
						maskPosition.z = (CoveredPosition.z - 0.5f);
					}
					else
					{
						// Default local z otherwise. The two branches differ only in this fallback
						// value.
						maskPosition.z = -400;
					}

					mask.gameObject.transform.localPosition = maskPosition;
				}
			}
		}
	}

    /// <summary>
    /// Enabling is sent as gray=false and disabling as gray=true, because the notification carries
    /// the opposite flag.
    /// </summary>
    public static void EnableSideButtonByTag(string tag, bool enabled = true)
    {
        ApplicationFacade.Instance.SendNotification("set_side_bar_gray", new SideButtonGrayVO(tag, !enabled));
    }

    /// <summary>
    /// x collects the smallest and y the largest world z found on obj and all of its descendants,
    /// recursing through every child transform. The bounds start at (0,0), so the returned range
    /// always includes 0.
    /// </summary>
    public static Vector2 CalculateEntireUIDepth(GameObject obj)
    {
        Vector2 ret = new Vector2();
        Encapsulate(ref ret, obj.transform.position.z);
        InternalCalculateChildrenUIDepth(ref ret, obj.transform);
        return ret;
    }

    static void InternalCalculateChildrenUIDepth(ref Vector2 result, Transform componentTrans)
    {
        foreach (Transform childTrans in componentTrans)
        {
            Vector3 pos = childTrans.transform.position;
            Encapsulate(ref result, pos.z);
            InternalCalculateChildrenUIDepth(ref result, childTrans);
        }
    }
    static void Encapsulate(ref Vector2 bound, float value)
    {
        if (bound.x > value)
        {
            bound.x = value;
        }
        else if (bound.y < value)
        {
            bound.y = value;
        }
    }
	
	/// <summary>
	/// Wired as the mask's tap handler. The mask hides and the callback runs only when the last
	/// ShowScreenMask call asked for close-on-tap; otherwise taps are just logged.
	/// </summary>
	public void OnScreenMaskTap()
	{
        HDebug.Log("OnScreenMaskTap.... \n");
		if (mBCloseOnTap) 
		{
            HDebug.Log("mBCloseOnTap.... \n");
			if (screenMask != null)
			{
				screenMask.gameObject.SetActive(false);
			}
			if (mCloseMaskJob != null)
			{
				mCloseMaskJob.Invoke();
			}
		}
	}

    /// <summary>
    /// Target of the delayed Invoke in DisableTouch(bool, float). It applies delayEnable through
    /// the instance method, so actionHandler is also notified.
    /// </summary>
    protected void enableTouchWithDealy()
    {
        disableTouch(!delayEnable);
    }

    /// <summary>
    /// Current touch state, read by ShowConnecting to decide whether hiding the spinner may turn
    /// touch back on.
    /// </summary>
    bool enableTouch = true;
    /// <summary>
    /// Same effect on rootCamera as the static DisableTouch, but this version also reports the new
    /// state to actionHandler as AC_TOUCH_ENABLED.
    /// </summary>
    public void disableTouch(bool disable)
    {
        enableTouch = !disable;

        rootCamera.enabled = enableTouch;
        if (actionHandler != null)
        {
            actionHandler.handleAction(AC_TOUCH_ENABLED, enableTouch, this);
        }
    }

    /// <summary>
    /// Static variant. It updates enableTouch and rootCamera without notifying actionHandler.
    /// </summary>
    public static void DisableTouch(bool bDisable)
    {
        _instance.enableTouch = !bDisable;
        _instance.rootCamera.enabled = _instance.enableTouch;
    }

    /// <summary>
    /// The requested state takes effect only after delay; until then the opposite state is applied.
    /// Example: bDisable false with delay 1 turns touch off now, sets delayEnable true, and one
    /// second later enableTouchWithDealy turns it back on.
    /// </summary>
    public static void DisableTouch(bool bDisable, float delay)
    {
        DisableTouch(!bDisable);
        _instance.delayEnable = !bDisable;
        _instance.Invoke("enableTouchWithDealy", delay);
    }

	//主要用于场景切换的时候暂时禁止交互
	public static void DisableTouchForAWhile(float delay = 0.5f)
	{
		// Traced through the delayed overload: touch goes off here, stays off, and comes back on
		// after delay seconds (0.5 by default) with an AC_TOUCH_ENABLED notice.
		MainContainer.DisableTouch(true);
		MainContainer.DisableTouch(false, delay);
	}

    public static void SetCameraBackGround(Color color)
    {
        // Sets the clear colour of the camera behind rootCamera, not of mCamera.
        _instance.rootCamera.cachedCamera.backgroundColor = color;
    }

    public static void MoveDownSidebar(UIEventListener.VoidDelegate cb = null)
    {
        // Non-immediate hide (bNow false) that always hides the buy-more button as well.
        HideSideBarParam param = new HideSideBarParam();
        param.bNow = false;
        param.bHideBuyMore = true;
        param.cb = cb;
        ApplicationFacade.Instance.SendNotification("hideSideToolBar", param);
    }

    public static void HideSideBar(bool bHideBuyMore = true, UIEventListener.VoidDelegate cb = null)
    {
        // Immediate hide; unlike MoveDownSidebar, the caller chooses whether buy-more is hidden.
        HideSideBarParam param = new HideSideBarParam();
        param.bNow = true;
        param.bHideBuyMore = bHideBuyMore;
        param.cb = cb;
        ApplicationFacade.Instance.SendNotification("hideSideToolBar", param);
    }

    public static void MoveUpSideBar(string modName)
    {
        // A null or empty module name sends nothing.
        if (!string.IsNullOrEmpty(modName))
        {
            ApplicationFacade.Instance.SendNotification("showSideToolBar", modName);
        }
    }

    public static PlayerInfo GetPlayerInfo()
    {
		// Returns null when the PlayerInfoProxy is not registered with the facade.
		PlayerInfoProxy playerInfoProxy = ApplicationFacade.Instance.RetrieveProxy("PlayerInfoProxy") as PlayerInfoProxy;
		return playerInfoProxy != null ? playerInfoProxy.data : null;
    }
#region 不要从野路子回调方法.

    /// <summary>
    /// Starts this instance.
    /// </summary>
    void Start()
    {
        // The facade is initialised before panel creation starts, so InitPrefabs can end by
        // calling RunMainScene on it.
        ApplicationFacade.Instance.Init();

        StartCoroutine(InitPrefabs());

        DeviceLog.gameObject.SetActive(FPSDisplay.showFPSInDebug);
    }

    void OnDestroy()
    {
        // Forwards teardown to the facade when one still exists.
        if (ApplicationFacade.Instance != null)
        {
            ApplicationFacade.Instance.onDestroy();
        }
    }
#region Application focus and pause

    public void OnApplicationFocus(bool focus)
    {
        if (focus && actionHandler != null)
        {
        }
    }

    public void OnApplicationPause(bool pause)
    {
        // Resume (pause false) also asks the handler for a time sync. Muting happens on pause even
        // with no handler; unmuting is left to the ac_onscreenlock action in handleAction.
        HDebug.Log("Main Container //////////// Application Pause : " + pause);
        if (actionHandler != null)
        {
            actionHandler.handleAction(AC_PAUSE, pause, this);
            if (pause == false)
            {
                actionHandler.handleAction(AC_SYNC_TIME, null, this);
            }
        }
        if (pause)
        {
            SoundHelper.Mute(true);
        }
    }
    #endregion
    /// <summary>
    /// Sends AC_SECOND_TICK only while this object is active and a handler is attached.
    /// </summary>
    protected void onSecondTick()
    {
        if (gameObject.activeSelf && actionHandler != null)
        {
            actionHandler.handleAction(AC_SECOND_TICK, null, this);
        }
    }

    public void ShowHintMsg(ServerTipMsg msg)
	{
		// Messages already on screen each move 30 units up so the new one can take the origin.
		// Example: next 2 and count 2 shift slots 1 and 0, then slot 2 gets the text.
		for (int i = 1; i <= currHintCount; ++i)
		{
			int prevMsgIndex = (nextHintIndex + 5 - i) % 5;
			Vector3 pos = hintMsg[prevMsgIndex].gameObject.transform.localPosition;
			pos.y += 30f;
			hintMsg[prevMsgIndex].gameObject.transform.localPosition = pos;
		}
		
		// With five messages visible, the slot about to be reused still shows the oldest one. The
		// count drops so that the message replaced here is not counted twice.
		if (hintMsg[nextHintIndex].gameObject.activeSelf)
		{
			currHintCount--;
		}
		
		hintMsg[nextHintIndex].text = DataStr.getString(msg.key, msg.est);
        
		hintMsg[nextHintIndex].transform.localPosition = Vector3.zero;
		hintMsg[nextHintIndex].gameObject.SetActive(true);
        
		// The label fades from alpha 1 to 0.6 over four seconds in the same green. When the tween
		// finishes it calls FadeOutHintMsg on this object by name.
		TweenColor tween = TweenColor.Begin(hintMsg[nextHintIndex].gameObject, 4f, new Color(0.2627451f, 1f, 0f, 0.6f));
		tween.ResetToBegin();
		tween.from = new Color(0.2627451f, 1f, 0f, 1f);
		tween.Play(true);
		tween.eventReceiver = this.gameObject;
		tween.callWhenFinished = "FadeOutHintMsg";
		
		// Advance the ring. Example: slot 4 wraps to 0, and the count rises by one.
		nextHintIndex = (nextHintIndex + 1) % 5;
		currHintCount++;
	}
	
	/// <summary>
	/// Hides the oldest visible hint, which is how slots free up once their tweens end. Example:
	/// next 3 and count 3 give (3+5-3)%5 = 0, so slot 0 hides and the count becomes 2.
	/// </summary>
	public void FadeOutHintMsg()
	{
		if (currHintCount > 0)
		{
			int oldestMsgIndex = (nextHintIndex + 5 - currHintCount) % 5;
			hintMsg[oldestMsgIndex].gameObject.SetActive(false);
			currHintCount--;
		}
	}

    /// <summary>
    /// A value of 100 only updates the display. Loading is cleared once the percent exceeds 100,
    /// for example 101.
    /// </summary>
    public void setLoadPercent(int percent)
    {
        if (loadingScene != null)
        {
            loadingScene.setPercent(percent);
        }
        if (percent > 100)
        {
            this.clearLoading();
        }
    }

    /// <summary>
    /// Finishes and forgets the static loading scene and clears CastleWorldMapView.bCreatedCastle.
    /// Safe to call with no loading scene set.
    /// </summary>
    public void clearLoading()
    {
        if (loadingScene != null)
        {
            loadingScene.finishLoading();
        }
        loadingScene = null;
        CastleWorldMapView.bCreatedCastle = false;
    }

    private static Dictionary<string, int> tl;

    /// <summary>
    /// Static, so any caller can set it. setLoadPercent and clearLoading act on it only when it is
    /// non-null.
    /// </summary>
    public static LoadingScene loadingScene;

    public static void loadingCleared()
    {
        // Lets ShowConnecting show the spinner again before announcing that pre-loading has
        // finished.
        MainContainer.ignoreConnecting = false;
        ApplicationFacade.Instance.SendNotification("pre_loading_finished");
    }

    #region set retry timeout

    /// <summary>
    /// Runs each frame and expires retry callbacks. Each expired one is removed, the spinner hides,
    /// touch is forced back on, and a retry confirmation is posted that carries the same callback.
    /// </summary>
    public void Update()
    {
        if (retryCallBack_ == null)
        {
            return;
        }
        // Expired keys are collected first because changing a Dictionary while enumerating it
        // throws InvalidOperationException.
        List<ConfirmationVO.ConfirmCallback> removeList = new List<ConfirmationVO.ConfirmCallback>();
        foreach (KeyValuePair<ConfirmationVO.ConfirmCallback, CollectObj> pair in retryCallBack_)
        {
            CollectObj cDic = pair.Value;

            // Entries without a CollectObj expire immediately.
            if (cDic == null)
            {
                removeList.Add(pair.Key);
                continue;
            }

            float timeOut = ConnectingTimeOut;
            if (cDic.args != null && cDic.args["action"] == "GameService.upgrade")
            {
                timeOut = LongestTimeOut;
            }
            // Example: a callback registered at 100.0 s expires in the first frame after 120.0 s,
            // or after 220.0 s for GameService.upgrade.
            if (Time.realtimeSinceStartup - cDic.timestamp > timeOut)
            {
                removeList.Add(pair.Key);
            }
        }

        foreach (ConfirmationVO.ConfirmCallback cb in removeList)
        {
            retryCallBack_.Remove(cb);
            // Touch is restored unconditionally here, regardless of enableTouch.
            _instance.connectingObj.SetActive(false);
            _instance.rootCamera.enabled = true;
            // The dialog uses the localized common.network.retry text, an Error title and the
            // retry dialog type, and passes the expired callback through so the retry button can
            // re-run it.
            ConfirmationVO cof = new ConfirmationVO(
                    DataStr.getLocalString("common.network.retry"),
                    "Error",
                    (int)(ConfirmDialogMediator.DialogType.DIALOG_RETRY),
                    cb,
                    false
                );
            ApplicationFacade.Instance.SendNotification("showConfirmation", cof);
        }
    }

    #endregion

    private void OnApplicationQuit()
    {
        // Tells the handler the application is quitting, using the literal ac_quit_op action type.
        if (actionHandler != null)
        {
            actionHandler.handleAction("ac_quit_op", null, this);
        }
    }

    #endregion
    /// <summary>
    /// Builds StreamingAssets locations for the Android layout.
    /// </summary>
    public class BuildTargetPlatform
    {
        public static string GetUIBundleDir()
        {
            string dir = "file://" + Application.streamingAssetsPath + "/" + GetPlatformString() + "/UI/";
            return dir;
        }

        public static string GetStreamingPath()
        {
            string path = "file://" + Application.streamingAssetsPath + "/Effect/";
            path = Application.streamingAssetsPath + "/Android/Effect/";
            return path;
        }

        public static string GetPlatformString()
        {
            string platformName = string.Empty;
            // Always returns "Android".
            platformName = "Android";
            return platformName;
        }
    }

    public IEnumerator InitPrefabs()
    {
        // Hides the screen mask before any panel exists.
        ShowScreenMask(false);

        homePanel = Instantiate(homePanelPrefab) as HomePanelView;
        initPanel(homePanel, "module_home");
        // Yielding a non-instruction value makes Unity resume on the next frame, so panel creation
        // is spread one panel per frame. The module keys registered here are the names that
        // showPanel must later receive.
        yield return 1;

        gachaPanel = Instantiate(gachaPanelPrefab) as GachaPanelView;
        initPanel(gachaPanel, "module_gacha");
        yield return 1;
        
        questPanel = Instantiate(questPanelPrefab) as QuestPanelView;
        initPanel(questPanel, "module_quest");
        yield return 1;
        
        pvpResultView = Instantiate(pvpResultPrefab) as PVPResultViewNew;
        initPanel(pvpResultView, "module_pvp_result");
        yield return 1;
        yield return 1;
        
        #region EVOLVE
        // Exactly one sell panel is created, chosen by the mediator flag, and each variant
        // registers under a different module key.
        if (SellCardMediator.useOldSellCard)
        {
            evolveSellView = Instantiate(evolveSellPrefab) as EvolveSellView;
            initPanel(evolveSellView, "module_evolve_sell");
            yield return 1;
        }
        else
        {
            sellCardView = Instantiate(sellCardPrefab) as SellCardView;
            initPanel(sellCardView, "module_evolve_sell_card");
            yield return 1;
        }
        CardEvolveView = Instantiate(CardEvolvePrefab) as CardEvolveView;
        initPanel(CardEvolveView, "module_evolve_evolve");
        yield return 1;
        
        evolveResultView = Instantiate(evolveResultPrefab) as EvolveResultView;
        initPanel(evolveResultView, "module_evolve_result");
        yield return 1;
        #endregion
        beginnerView = Instantiate(beginnerPrefab) as BeginnerOfferView;
        // keepZ true keeps the prefab's authored z, so this panel stays layered in front of or
        // behind the z=0 panels.
        initPanel(beginnerView, "module_begginer_offer", true);
        yield return 1;
        
        kidView = Instantiate(kidPrefab) as KIDView;
        initPanel(kidView, "module_privetor_id");
        yield return 1;

        chatPanel = Instantiate(chatPanelPrefab) as KBChatPanel;
        initPanel(chatPanel, "module_chat", true);
        yield return 1;
        
		kidRelogin = Instantiate(kidReloginPrefab) as KIDReLogin;
		initPanel(kidRelogin, "module_kabamid_relogin", true);
		yield return 1;

		questingPanel = Instantiate(questingPrefab) as QuestingView;
		initPanel(questingPanel, "module_questing");
		yield return 1;
        
        gachaSummary = Instantiate(gachaSummaryPrefab) as GachaSummary;
        initPanel(gachaSummary, "module_gacha_summary");
        yield return 1;
        
        bossListPanel = Instantiate(bossListPrefab) as BossListPanelView;
        initPanel(bossListPanel, "module_boss_list");
        yield return 1;
        
        deckManagerPanel = Instantiate(deckManagerPrefab) as DeckManagerPanelView;
        initPanel(deckManagerPanel, "module_deck_manager");
        yield return 1;
        
        EnhanceViewObj = Instantiate(EnhanceViewPrefab) as EnhanceView;
        initPanel(EnhanceViewObj, "module_card_enhance");
        yield return 1;

		shopPanel = Instantiate(shopPrefab) as ShopView;
		initPanel(shopPanel, "module_shop");
		yield return 1;
		
		paymentPanel = Instantiate(paymentPrefab) as PaymentPanelView;
		initPanel(paymentPanel, "module_payment");
		yield return 1;
        
        settingView = Instantiate(settingViewPrefab) as SettingView;
        initPanel(settingView, "module_setting");
        yield return 1;
        
        bossFightingPanel = Instantiate(bossFightingPrefab) as BossFightingPanelView;
        initPanel(bossFightingPanel, "module_boss_fighting");
        yield return 1;
        
        cardBrowserPanel = Instantiate(cardBrowserPrefab) as CardBrowser;
        initPanel(cardBrowserPanel, "module_card_browser");
        yield return 1;
        
        // As with the sell panel, only one deck editor variant is created, under its own key.
        if (NewDeckEditPanelMediator.useOldDeckEdit) {
            deckEditPanel = Instantiate(deckEditPrefab) as DeckEditPanelView;
            initPanel(deckEditPanel, "module_deck_editor");
            yield return 1;
        }
        else
        {
            newDeckEditPanelView = Instantiate(newDeckEditPanelViewPrefab) as NewDeckEditPanelView;
            initPanel(newDeckEditPanelView, "module_new_deck_editor");
            yield return 1;
        }

        cardMergeResultPanel = Instantiate(cardMergeResultPrefab) as CardMergeResultView;
        initPanel(cardMergeResultPanel, "module_card_merge_result");
        yield return 1;
        getNewCardPanel = Instantiate(getNewCardPrefab) as GetNewCardView;
        initPanel(getNewCardPanel, "module_get_new_card");
        yield return 1;
        gachaAniPanel = Instantiate(gachaAniPrefab) as GachaAniView;
        initPanel(gachaAniPanel, "module_gacha_ani");
        yield return 1;
        
        ftePanel = Instantiate(ftePrefab) as FTEContextView;
        initPanel(ftePanel, "module_fte");
        yield return 1;
        
        factionPanel = Instantiate(factionPrefab) as FactionView;
        initPanel(factionPanel, "module_faction");
        yield return 1;
        
        factionDescPanel = Instantiate(factionDescPrefab) as FactionDescView;
        initPanel(factionDescPanel, "module_faction_desc");
        yield return 1;
        
        storyBoardPanel = Instantiate(storyBoardPrefab) as StoryBoardView;
        initPanel(storyBoardPanel, "module_story_board");
        yield return 1;
        
        useItemPromptPanel = Instantiate(useItemPromptPrefab) as UseItemPromptView;
        initPanel(useItemPromptPanel, "module_use_item_prompt");
        yield return 1;
        
        confirmDialogPanel = Instantiate(confirmDialogPrefab) as ConfirmDialogView;
        initPanel(confirmDialogPanel, "module_confirm_dialog", true);
        yield return 1;
        
        playerInfoPanel = Instantiate(playerInfoPrefab) as PlayerInfoView;
        initPanel(playerInfoPanel, "module_player_info");
        yield return 1;
        
        singleInputPanel = Instantiate(singleInputPrefab) as SingleInputView;
        initPanel(singleInputPanel, "module_single_input");
        yield return 1;
        
        cardDetailPanel = Instantiate(cardDetailPrefab) as CardDetailView;
        initPanel(cardDetailPanel, "module_card_detail");
        yield return 1;
        
        levelUpAnimPanel = Instantiate(levelUpAnimPrebab) as LevelUpAnimView;
        initPanel(levelUpAnimPanel, "module_level_up_anim");
        yield return 1;

        pointDispatchPanel = Instantiate(pointDispatchPrefab) as PointDispatchView;
        initPanel(pointDispatchPanel, "module_points_dispatch");
        yield return 1;

        pointDispatchPopUpPanel = Instantiate(pointDispatchPopUpPrefab) as PointDispatchView;
        initPanel(pointDispatchPopUpPanel, "module_points_dispatch_popup");
        yield return 1;
        
        giftBoxPanel = Instantiate(giftBoxPrefab) as GiftBoxView;
        initPanel(giftBoxPanel, "module_gift_box");
        yield return 1;
        
        pvEResultPanel = Instantiate(pvEResultPrefab) as PvEResult;
        initPanel(pvEResultPanel, "MODULE_PVE_RESULT");
        yield return 1;
        
        playerFightingPanel = Instantiate(playerFightingPrefab) as PlayerFightingPanelView;
        initPanel(playerFightingPanel, "module_pvp_fighting");
        yield return 1;
        
        upgradeCardAnimPanel = Instantiate(upgradeCardAnimPrefab) as UpgradeCardAnimView;
        initPanel(upgradeCardAnimPanel, "module_upgrade_card_anim");
        yield return 1;
                
        versusAnimPanel = Instantiate(versusAnimPrefab) as VersusAnimView;
        initPanel(versusAnimPanel, "module_versus_anim");
        yield return 1;
        
        otaDownloadingPanel = Instantiate(otaDownloadingPrefab) as OTADownloadingView;
        initPanel(otaDownloadingPanel, "module_download_ota_resource");
        yield return 1;
        
        arenaLobby = Instantiate(arenaLobbyPrefab) as ArenaLobby;
        initPanel(arenaLobby, "module_arena_lobby");
        yield return 1;

        smallArenaView = Instantiate(smallArenaPrefab) as SmallArenaView;
        initPanel(smallArenaView, "module_small_arena");
        yield return 1;

        helpView = Instantiate(helpViewPrefab) as HelpView;
        initPanel(helpView, "module_help");
        yield return 1;

        settingSignUpView = Instantiate(settingSignUpViewPrefab) as SettingSignUpView;
        initPanel(settingSignUpView, "module_setting_signUp", true);
        yield return 1;

        settingLangView = Instantiate(settingLangPrefab) as SettingLangView;
        initPanel(settingLangView, "module_setting_lang");
        yield return 1;

        appIRaterView = Instantiate(appIRaterPrefab) as AppIRater;
        initPanel(appIRaterView, "module_app_irater");
        yield return 1;
        
		loginRewardView = Instantiate(loginRewardPrefab) as LoginRewardView;
		initPanel(loginRewardView, "module_login_reward", true);
		yield return 1;

        eventCenterView = Instantiate(eventCenterPrefab) as EventCenterPanel;
        initPanel(eventCenterView, "show_event_center", true);
        yield return 1;

        userBanDialog = Instantiate(userBanDialogPrefab) as UserBanDialogView;
        initPanel(userBanDialog, "module_user_ban");
        yield return 1;

        miniGameView = Instantiate(miniGamePrefab) as MiniGameView;
        initPanel(miniGameView, "module_minigame");
        yield return 1;

		inboxPanelView = Instantiate(inboxPanelPrefab) as InboxPanelView;
		initPanel(inboxPanelView, "module_inbox");
		yield return 1;
		
		composeMailView = Instantiate(composeMailPrefab) as ComposeMailView;
		initPanel(composeMailView, "module_compose_mail");
		yield return 1;
		
		readMailView = Instantiate(readMailPrefab) as ReadMailView;
		initPanel(readMailView, "module_read_mail");
		yield return 1;
		
		readAttachMent = Instantiate(readAttachMentPrefab) as ReadAttachMent;
		initPanel(readAttachMent, "module_read_attachment");
		yield return 1;

		guildGateView = Instantiate(guildGatePrefab) as GuildGateView;
		initPanel(guildGateView, "module_guild_gate");
		yield return 1;

		guildJoinView = Instantiate(guildJoinPrefab) as GuildJoinView;
		initPanel(guildJoinView, "module_guild_join");
		yield return 1;
		
		guildCreateView = Instantiate(guildCreatePrefab) as GuildCreateView;
		initPanel(guildCreateView, "model_guild_create");
		yield return 1;

		guildMainView = Instantiate(guildMainPrefab) as GuildMainView;
		initPanel(guildMainView, "module_guild_main");
		yield return 1;
		
		guildEditCrestView = Instantiate(guildEditCrestPrefab) as GuildEditCrestView;
		initPanel(guildEditCrestView, "module_guild_edit_crest");
        yield return 1;
        
        guildBossView = Instantiate(guildBossPrefab) as GuildBossView;
        initPanel(guildBossView, "module_guild_boss");
        
        guildBossResultView = Instantiate(guildBossResultPrefab) as GuildBossResultView;
        initPanel(guildBossResultView, "module_guild_boss_result");
        yield return 1;

        chestGiftView = Instantiate(chestGiftViewPrefab) as ChestGiftView;
        initPanel(chestGiftView, "module_chest_gift");
        yield return 1;

        commonInfoView = Instantiate(commonInfoViewPrefab) as CommonInfoView;
        initPanel(commonInfoView, "module_common_info", true);
        yield return 1;

        castleWorldMapView = Instantiate(castleWorldMapPrefab) as CastleWorldMapView;
        initPanel(castleWorldMapView, "module_castle_world_map");
        yield return 1;

        castleMarchingView = Instantiate(castleMarchingPrefab) as CastleMarchingView;
        initPanel(castleMarchingView, "module_castle_marching");
        yield return 1;

        castleEnterStateView = Instantiate(castleEnterStateViewPrefab) as CastleEnterStateView;
        initPanel(castleEnterStateView, "module_castle_enter_state");
        yield return 1;

        castleSelectDifficultView = Instantiate(castleSelectDifficultViewPrefab) as CastleSelectDifficultView;
        initPanel(castleSelectDifficultView, "module_castle_enter_select_difficulty");
        yield return 1;

        castleBossView = Instantiate(castleBossViewPrefab) as CastleBossView;
        initPanel(castleBossView, "module_castle_boss");
        yield return 1;

        CastleStoryViewObj = Instantiate(CastleStoryViewPrefab) as CastleStory;
        initPanel(CastleStoryViewObj, "module_castle_story");
        yield return 1;

        OfferToolViewObj = Instantiate(OfferToolViewPrefab) as OfferToolView;
        initPanel(OfferToolViewObj, "module_offertool", true);
        yield return 1;

        buyMultiItemPanel = Instantiate(buyMultiItemPrefab) as BuyMultiItemView;
        initPanel(buyMultiItemPanel, "module_buy_multi_item", true);
        yield return 1;

        InventoryViewObj = Instantiate(InventoryViewPrefab) as InventoryView;
        initPanel(InventoryViewObj, "module_inventory", true);
        yield return 1;

        InventoryGlobalViewObj = Instantiate(InventoryGlobalViewPrefab) as InventoryGlobalView;
        initPanel(InventoryGlobalViewObj, "module_global_inventory", true);
        yield return 1;
        
        FriendRewardsViewObj = Instantiate(FriendRewardsViewPrefab) as FriendRewardsView;
        initPanel(FriendRewardsViewObj, "module_friend_rewards", false);
        yield return 1;

        FriendRewardsIntroduceViewObj = Instantiate(FriendRewardsIntroduceViewPrefab) as FriendRewardsIntroduceView;
        initPanel(FriendRewardsIntroduceViewObj, "module_friend_rewards_introduce", true);
        yield return 1;

        SubscriptionRewardViewObj = Instantiate(SubscriptionRewardViewPrefab) as SubscriptionRewardView;
        initPanel(SubscriptionRewardViewObj, "module_subscription_reward", true);
        yield return 1;

        InterstitialAdsViewObj = Instantiate(InterstitialAdsViewPrefab) as InterstitialAdsView;
        initPanel(InterstitialAdsViewObj, "module_interstitial_ads", true);
        yield return 1;

        OTATextureDialogViewObj = Instantiate(OTATextureDialogViewPrefab) as OTATextureDialogView;
        initPanel(OTATextureDialogViewObj, "module_ota_texture_dialog", true);
        yield return 1;

        targetGachaViewObj = Instantiate(targetGachaViewPrefab) as TargetGachaView;
        initPanel(targetGachaViewObj, "moudle_target_gacha", true);
        yield return 1;

        DailyQuestViewObj = Instantiate(DailyQuestViewPrefab) as DailyQuestView;
        initPanel(DailyQuestViewObj, "module_daily_quest", true);
        yield return 1;

        vipObj = Instantiate(vipPrefab) as VIPMainPage;
        initPanel(vipObj, "module_vip", true);
        yield return 1;

        vipLevelupObj = Instantiate(vipLevelupPrefab) as VIPLevelUpAnimView;
        initPanel(vipLevelupObj, "module_vip_level_up_anim", true);
        yield return 1;

        // Runs only after every panel above is registered, so the main scene can switch to any
        // module key.
        ApplicationFacade.Instance.RunMainScene(this);

        yield return null;
    }

    #region IActionHandler implementation
    /// <summary>
    /// Outbound handler for pause, sync, tick, touch and quit actions. It is assigned from outside,
    /// and each send in this class checks it for null.
    /// </summary>
    public IActionHandler actionHandler;
    
    /// <summary>
    /// Inbound actions from KSysMgr, which registered this component in OnEnable. Types other than
    /// the two handled here are ignored.
    /// </summary>
    public void handleAction(string type, object data, object sender)
    {
        switch (type)
        {
            case "ac_onscreenlock":
                // The data must be a boxed bool; leaving the screen lock unmutes the sound that
                // OnApplicationPause muted.
                bool isOnScreenLock = (bool)data;
                if(!isOnScreenLock)
                {
                    SoundHelper.Mute(false);
                }
                break;
            case "ac_ongetgaid":
                // The data must be a string, and it is stored as GAId in PlayerPrefsProxy.
                string DeviceId = (string)data;
                HDebug.Log("Handle AC_OnGetGAID, data:" + DeviceId);
                PlayerPrefsProxy playerPrfs = PureMVC.Patterns.Facade.Instance.RetrieveProxy("PlayerPrefsProxy") as PlayerPrefsProxy;
                playerPrfs.GAId = DeviceId;
                break;
        } // switch
    }
    #endregion

    #region castle story
    public static void ShowCastleStory()
    {
        // Both helpers assume InitPrefabs has already created CastleStoryViewObj.
        _instance.CastleStoryViewObj.Show();
    }

    public static void CloseCastleStory()
    {
        _instance.CastleStoryViewObj.Close(null);
    }
    #endregion

    #region 解决频繁切换界面卡顿问题(模拟Loading View)
    public void MapFocusIn()
    {
        // Touch goes off at once, and MapFocusOut is always scheduled five seconds later to undo
        // it.
        MainContainer.DisableTouch(true);
        // The loading animation is fetched only when nothing is loaded or loading, so repeated
        // calls reuse the existing object.
        if (mapLoading == null && assetBundleLoader == null)
        {
            string name = "LoadingAnimation";
            string url = OTA_UITexture.GetMiscResURL(name);
            // The bundle version comes from GDSProxy, with "4" passed for the LoadingAnimation
            // resource.
            int version = GDSProxy.Instance.GetOTAResVersion(name, "4");
            StartCoroutine(DownloadToFocusIn(url, version, name, url));
        }
        Invoke("MapFocusOut", (5));
    }
    GameObject mapLoading;
    Vector3 mapPosition;
    Transition transition;

    AssetBundleLoader assetBundleLoader;

    IEnumerator DownloadToFocusIn(string url, int version, string assetName, string assetPath)
    {
        // The loader is assigned before the download starts, so a MapFocusIn made meanwhile does
        // not start a second download.
        assetBundleLoader = new AssetBundleLoader();
        yield return StartCoroutine(assetBundleLoader.LoadBundle<GameObject>(url, version, assetName, assetPath));
        if (assetBundleLoader.Obj != null)
        {
            mapLoading = Instantiate(assetBundleLoader.Obj) as GameObject;
            mapLoading.transform.parent = RootPanel.transform;
            mapPosition = mapLoading.transform.localPosition;
            // The loading animation is placed at local z -520 under RootPanel.
            mapPosition.z = -520;
            mapLoading.transform.localPosition = mapPosition;
            mapLoading.transform.localScale = Vector3.one;

            transition = mapLoading.GetComponent<Transition>();
            if (transition != null)
            {
                // The animation's intro runs only if the prefab carries a Transition component.
                transition.FocusIn();
            }
        }
        else
        {
            // Clearing the loader after a failed load lets the next MapFocusIn try again.
            assetBundleLoader = null;
        }
    }

    public void MapFocusOut()
    {
        // With an animation present, its outro plays and the object is destroyed two seconds
        // later.
        if (mapLoading != null)
        {
            if (transition != null)
            {
                transition.FocusOut();
            }

            Invoke("ClearMapLoading", (2));
        }

        // Touch is turned off immediately and comes back one second later, traced through the
        // delayed DisableTouch overload.
        MainContainer.DisableTouch(false, 1);
    }

    /// <summary>
    /// Destroys the animation and releases the bundle loader so that the next MapFocusIn downloads
    /// afresh.
    /// </summary>
    private void ClearMapLoading()
    {
        Destroy(mapLoading);
        mapLoading = null;
        transition = null;
        if (assetBundleLoader != null)
        {
            assetBundleLoader.Destory();
            assetBundleLoader = null;
        }
    }

    public IEnumerator DelayPopModuleStack(float time, CastleInfoVO vo)
    {
        // Screen goes black, and after time seconds the module stack is popped and the castle
        // enter-state module opens. The fade-out comes from the AutoFadeOut that ScreenFadeIn
        // scheduled, after 3 × time seconds.
        StartCoroutine(ScreenFadeIn(time));
        yield return new WaitForSeconds (time);
        ApplicationFacade.Instance.SendNotification("popModuleStack", false);
        ApplicationFacade.Instance.SendNotification("module_castle_enter_state", vo);
    }
    #endregion

    #region city event
    // 显示加权的分数奖励列表
    private void DoShowCityEventScoreReward(QuestRewardNewVO reward, int scoreGrade, int eventItemId, Transform root, Action callback = null)
    {
        // Created once and reused, so it is reparented under root on every call and its callback
        // is replaced each time.
        if (CityEventScoreRewardDialog == null)
        {
            CityEventScoreRewardDialog = Instantiate(CityEventScoreRewardPrefab) as TierGachaRewardDialog;
        }

        // The dialog's own local z is kept across reparenting; only x and y are reset to 0.
        float z = CityEventScoreRewardDialog.transform.localPosition.z;
        CityEventScoreRewardDialog.transform.parent = root;
        CityEventScoreRewardDialog.transform.localScale = Vector3.one;
        CityEventScoreRewardDialog.transform.localPosition = new Vector3(0, 0, z);
        CityEventScoreRewardDialog.gameObject.SetActive(true);

        CityEventScoreRewardDialog.setRewards(new QuestRewardNewVO[] { reward }, scoreGrade, eventItemId);
        CityEventScoreRewardDialog.closeCallback = callback;
        CityEventScoreRewardDialog.show(true);
        // The dialog object must carry a ScreenAdapter component; it is re-adjusted after the
        // reparenting.
        CityEventScoreRewardDialog.GetComponent<ScreenAdapter>().ReAdjust();
    }

    public static void ShowCityEventScoreReward(QuestRewardNewVO reward, int scoreGrade, int eventItemId, Transform root, Action callback = null)
    {
        // Static entry point for the private method, routed through _instance.
        _instance.DoShowCityEventScoreReward(reward, scoreGrade, eventItemId, root, callback);
    }
    #endregion
#region Daily Quest

	public void ShowDailyQuest(DailyQuestVO vo)
	{
        // Touch stays off for the short wait in showDailyQuest. The coroutine is started by name,
        // so the name string must match the method.
        disableTouch(true);
		StartCoroutine("showDailyQuest", vo);
	}

	private IEnumerator showDailyQuest(object vo)
	{
        // 等待别的页面出来
		yield return new WaitForSeconds(0.1f);
        // Touch comes back after 0.1 s, just before the daily quest info notification is sent.
        disableTouch(false);
        ApplicationFacade.Instance.SendNotification("notification_daily_quest_info", vo);
	}
#endregion

#region Google Quest Toast
    public void ShowGoogleQuestToast(string msg)
    {
        // A new toast is created under RootPanel on every call; nothing here keeps a reference to
        // it or removes it.
        GoogleQuestToast toast = Instantiate(toastPrefab) as GoogleQuestToast;
        toast.transform.parent = RootPanel.transform;
        toast.transform.localPosition = Vector3.zero;
        toast.transform.localScale = Vector3.one;
        toast.SetContent(msg);
        HDebug.Log("ShowGoogleQuestToast");
    }
#endregion

#region Log Area at up/left corner.
    const int MaxLogsNum = 20; // 最多显示20行
    /// <summary>
    /// Created on the first logged message; it holds the timestamped lines shown in DeviceLog.
    /// </summary>
    Queue<string> Logs;
    /// <summary>
    /// Does nothing unless the FPS debug display is on. Each entry is stamped with real time since
    /// startup, and the oldest is dropped so no more than MaxLogsNum are kept. The whole label is
    /// rebuilt on every call.
    /// </summary>
    private void _AddLog(string log)
    {
        if (!FPSDisplay.showFPSInDebug)
        {
            return;
        }
        if (Logs == null)
        {
            Logs = new Queue<string>();
        }
        else if (Logs.Count >= MaxLogsNum)
        {
            Logs.Dequeue();
        }
        Logs.Enqueue(Time.realtimeSinceStartup + " : " + log);
        string allMsgs = string.Empty;
        foreach (string msg in Logs.ToArray())
        {
            allMsgs += msg + '\n';
        }
        DeviceLog.text = allMsgs;
    }

    public static void AddLog(string log)
    {
        // Needs _instance; the log entry is dropped unless FPS debug display is on.
        _instance._AddLog(log);
    }
#endregion

    /// <summary>
    /// Parameterless callback type used for the screen mask's tap-to-close job.
    /// </summary>
    public delegate void TimeoutDelegate();
}
