using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/*
* card evolve page
*/
public class CardEvolveView : MonoBehaviour
{
	/// <summary>
	/// Bonus rates for a max-level card versus any other level; SetAdditionContent shows these same
	/// values as the fixed strings "10%" and "5%", so a change here needs a change there too.
	/// </summary>
	private const float MAX_ADDITION_PERCENT = 0.10f;
	private const float NORMAL_ADDITION_PERCENT = 0.05f;

	public StorageLeader BaseCard;                  //leader card picker

	public UICardPage CardPickerPrefab;             //cardpage prefab
	public UICardPage picker = null;                //card page

	public UILabel lb_costGold = null;              //total cost

	private DeckItemVO hero = null;                 //leader card

	public GameObject BaseCardHighLight;            //frame for leader card placeholder
	public GameObject SacrificeCardHighLight;       //frame for sacrifice card placeholder

	public GameObject EvolveTrigger;

	public TopStatusBar TopBarPrefab;               //topbar prefab
	private TopStatusBar TopBar = null;             //topbar
	public StorageTable SacrificeCard;              //sacrifice card picker

	public GameObject PreviewPart;                  //preview part detection box

	private BoxCollider DetectionBox;
	private AniHeroInfo NewCardInfoAnim;            //preview result of this evolution

	public GameObject BaseCardAdditionInfo;         //max level addition info
	public GameObject SacrificeCardAdditionInfo;    //max level addition info
	public UILabel BaseCardAdditionContent;         //max level addition info
	public UILabel SacrificeCardAdditionContent;    //max level addition info
	public UILabel SacrificeCardTips;

	public GameObject ConfirmDialog;                //the confirm dialog on top of evolve page
	public UILabel ConfirmContent;                  //the confirm levels when one of cards is not in max level

	public UIEventListener ContinueButton;          //on continue event listener
	public UIEventListener CancelButton;            //on cancle event listener

	public EXT_UITexture ClanAvatar;


	/************************************/
	/* android return to home codes     */
	/************************************/
	private bool	bBackForAndroid     = false;        //is this object registered to AndroidBackManager


	/************************************/
	/* Max Level Tip                    */
	/************************************/
	private bool bMaxLevelTip = false;              //is it in max level tip stage


	private static OnTopBarClickedDelegate pk = null;

	/************************************/
	/* utilities                        */
	/************************************/
	// Use this for initialization

	void Awake()
	{
		Init();
	}

	/// <summary>
	/// Safe to run more than once: picker and TopBar are built only while still null, and the
	/// button handlers are assigned rather than added.
	/// </summary>
	void Init()
	{
		// Falls back to this object's own transform when no child named "__CARD_PAGE_PARENT"
		// exists.
		Transform parent = gameObject.transform.FindChild("__CARD_PAGE_PARENT");
		if (parent == null)
		{
			parent = gameObject.transform;
		}

		if (CardPickerPrefab != null && picker == null)
		{
			picker = GameObject.Instantiate(CardPickerPrefab) as UICardPage;
			picker.isShowMarkButton = true;
			picker.transform.parent = parent;
			picker.transform.localScale = new Vector3(1, 1, 1);
			picker.transform.localPosition = new Vector3(0, 0, 0);

			picker.gameObject.GetComponent<ScreenAdapter>().enabled = true;
		}

		if (TopBarPrefab != null && TopBar == null)
		{
			TopBar = GameObject.Instantiate(TopBarPrefab) as TopStatusBar;
			TopBar.transform.parent = transform;
			TopBar.transform.localScale = Vector3.one;
			TopBar.transform.localPosition = Vector3.zero;
			// Tapping the card count on the top bar opens a confirmation text; the VIP line is
			// added only when the VIP feature is on and both proxies exist.
			TopBar.SetClickResponse(EStatusComponentID.ESC_CardNum, delegate(EStatusComponentID id)
			{
				StringBuilder sb = new StringBuilder(DataStr.getString("chrome.card.confirmation"));
				if ((ApplicationVO.IsFeatureOn(ApplicationVO.FEATURE_VIP)) && (PlayerInfoProxy.Instance() != null) && (GDSProxy.Instance != null))
				{
					sb.Append("\n");
					sb.Append(GDSProxy.Instance.GetVIPMoreDeckString(PlayerInfoProxy.GetPlayerInfo().VIPLV));
				}

				ConfirmationVO confirmation = new ConfirmationVO(
					sb.ToString());

				ApplicationFacade.Instance.SendNotification("showConfirmation", confirmation);
			});

			// The top bar starts with everything hidden; UpdateStatusBar then sets gold and card
			// count.
			TopBar.HideAll();
		}

		ContinueButton.onClick = OnContinueEvolve;
		CancelButton.onClick = OnCancelEvolve;
	}

	// Use this for initialization
	void Start()
	{
		// Init runs here again if SetContent or Awake has not built the picker yet; the handlers
		// below need a non-null picker.
		if (picker == null)
		{
			//In case OnEnable is earlier than Awake
			Init();
		}

		// Handlers are added with += and Start runs once, so each is subscribed exactly once.
		picker.dropHandler += OnCardDragIn;
		picker.dragStartHandler += OnStartDragInCard;
		picker.clickHandler += OnCardItemClicked;
		picker.markCardHandler += OnCardItemMarkedInquire;
		picker.markCardNatification += OnCardItemMarkedNotification;

		BaseCard.StorageUpdateHandler += OnStorageUpdate;
		BaseCard.DragOutHandler += OnBaseCardDragout;
		BaseCard.DragOutDetectHandler = WillCardDragOut;

		if (SacrificeCard != null)
		{
			SacrificeCard.StorageUpdateHandler += OnStorageUpdate;
			SacrificeCard.DragOutHandler += OnSacrificeDragOut;
			SacrificeCard.DragOutDetectHandler = WillCardDragOut;
		}

		UIEventListener.Get(EvolveTrigger).onClick = OnEvolveButtonClicked;

		DetectionBox = PreviewPart.gameObject.GetComponent<BoxCollider>();
		NewCardInfoAnim = PreviewPart.gameObject.GetComponent<AniHeroInfo>();

		// Clear comes before the status bar and foreground setup so the page opens with no leader
		// card, no sacrifice card and the confirm dialog hidden.
		Clear();
		UpdateStatusBar();
		SwitchForground(true);
	}

	void OnEnable()
	{
		if (TopBar != null)
		{
			// The flag keeps the home button from being registered twice for the Android back key
			// when the page is enabled again.
			if (!bBackForAndroid)
			{
				EscapeResponseManager.RegisterResponse(TopBar.GoHomeTrigger.gameObject, "OnClick", 0);
				bBackForAndroid = true;
			}

			//update statusbar ui
			UpdateStatusBar();
		}
	}

	void OnDisable()
	{
		if (bBackForAndroid)
		{
			// This assumes TopBar exists, which holds whenever the flag is set, because OnEnable
			// only sets it while TopBar is non-null.
			EscapeResponseManager.UnRegisterResponse(TopBar.GoHomeTrigger.gameObject);
			bBackForAndroid = false;
		}
	}

	void Update()
	{
		CardBrowser.bCouldNotBeShown = FTEMediator.bIsInFTEScreen;
	}

	/************************************/
	/* private: page operate            */
	/************************************/

	// Clear
	public void Clear()
	{
		hero = null;
		BaseCard.ClearSlots();

		ClearSacrificeCard();
		ConfirmDialog.SetActive(false);
	}

	//card drag action handler of cardpage
	public PageEventHandlerResult OnStartDragInCard(UICardPageItem card)
	{
		// With no leader card yet, only the leader slot frame lights up; after that, only the
		// sacrifice slot frame does.
		if (hero == null)
			__HighLight(true, false);
		else
			__HighLight(false, true);

		PageEventHandlerResult result;
		result.arguments = null;
		result.errorId = PageEventHandlerResultId.NOTHING;
		return result;
	}
	private void __HighLight(bool bBaseCard, bool bSacrificeCard)
	{
		BaseCardHighLight.gameObject.SetActive(bBaseCard);
		SacrificeCardHighLight.gameObject.SetActive(bSacrificeCard);
	}

	//card drag action handler of cardpage

	public PageEventHandlerResult OnCardDragIn(UICardPageItem card)
	{
		//resultant
		PageEventHandlerResult result;

		//default is notting
		result.arguments = null;
		result.errorId = PageEventHandlerResultId.NOTHING;

		//highlight result
		__HighLight(false, false);

		//data of card
		DeckItemVO data = card.GetInnerData();

		//hero is null, we should select a base card
		if (hero == null)
		{
			//will be droped in, we should mark this card and don't show up this animation

			if (!WillBaseCardDragIn(card))
				return result;

			//no max level tip when draged in
			bMaxLevelTip = false;

			//pick a base card
			bool success = AddBaseCard(data);
			// Once the leader card is placed, the list is fetched for it before the card leaves
			// the evolve pool, and then the page is refilled from that fetched list.
			if (success)
			{
				//wait to delete it 
				List<DeckItemVO> cards = GetDeckProxy().GetEvolveCards(hero);
				GetDeckProxy().EvolveDelCard(data);

				//content changed
				_SetCardList(cards);

				//show background
				SwitchForground(false);

				//finish Draging for FTE
				ApplicationFacade.Instance.SendNotification("fte_finish_draging");

				//go for next step
				result.errorId = PageEventHandlerResultId.NOTHING;
				return result;
			}
		}
		else
		{
			//will be droped in, we should mark this card and don't show up this animation
			if (!WillSacrificeCardDragIn(card))
				return result;

			// A locked card or a card in a party is refused with an error; otherwise the result is
			// MARK, and OnCardItemMarkedNotification then puts the card in the sacrifice slot.
			if (data.IsLocked)
			{
				result.errorId = PageEventHandlerResultId.ERROR;
				result.arguments = new SimpleEventArgs(ECardPageErrorType.CARD_LOCKED);
			}
			else if (data.IsParted)
			{
				result.errorId = PageEventHandlerResultId.ERROR;
				result.arguments = new SimpleEventArgs(ECardPageErrorType.CARD_IN_PARTY);
			}
			else
			{
				//finish draging in for FTE
				ApplicationFacade.Instance.SendNotification("fte_finish_draging");

				//mark this card and show up an animation
				result.errorId = PageEventHandlerResultId.MARK;
				result.arguments = new SimpleEventArgs(true);
			}

			return result;
		}

		// Reached only when AddBaseCard fails; the result stays NOTHING.
		return result;
	}

	//draged out the base card handler, clear all data
	protected void OnBaseCardDragout(object sender, SimpleEventArgs args)
	{
		UICardPageItemVO data = new UICardPageItemVO();
		data.data = hero;
		// The leader card returns to the evolve pool before hero is cleared, because after that
		// the list would be rebuilt without it.
		GetDeckProxy().EvolveAddCard(hero);

		hero = null;

		ClearSacrificeCard();

		SwitchForground(true);
		// Clears sacrifice marks on the page, since the sacrifice slot was just emptied.
		picker.CancelItemsMarked();

		_SetCardList();
	}

	//swith the foreground of base card and sacrifice card picker
	//* make base card become foregound as true
	//* make sacrifice card become foregound as false
	private void SwitchForground(bool bBaseCard)
	{
		if (bBaseCard)
		{
			float xPos = BaseCard.transform.localPosition.x;
			float yPos = BaseCard.transform.localPosition.y;
			// Z -40 draws the active slot in front; the other slot goes to -10.
			BaseCard.transform.localPosition = new Vector3(xPos, yPos, -40);

			xPos = SacrificeCard.transform.localPosition.x;
			yPos = SacrificeCard.transform.localPosition.y;
			SacrificeCard.transform.localPosition = new Vector3(xPos, yPos, -10);

			SacrificeCardTips.gameObject.SetActive(false);
		}
		else
		{
			float xPos = BaseCard.transform.localPosition.x;
			float yPos = BaseCard.transform.localPosition.y;
			BaseCard.transform.localPosition = new Vector3(xPos, yPos, -10);

			xPos = SacrificeCard.transform.localPosition.x;
			yPos = SacrificeCard.transform.localPosition.y;
			SacrificeCard.transform.localPosition = new Vector3(xPos, yPos, -40);

			SacrificeCardTips.gameObject.SetActive(true);
		}
	}

	//try to get a card from the sacrifice picker
	public DeckItemVO GetASacrifice()
	{
		if (SacrificeCard == null)
		{
			return null;
		}

		// Assumes slot 0 exists; GetSacrificeCard checks the slot for null instead.
		return SacrificeCard.GetSlot(0).data;
	}


	//try to add a card to the sacrifice picker
	private bool AddSacrificeCard(DeckItemVO item)
	{
		if (SacrificeCard == null)
		{
			return false;
		}

		//add this card to the empty slot
		StorageItem slot = SacrificeCard.GetEmptySlot();
		if (slot != null)
		{
			slot.DragIn(item);
			return true;
		}

		return false;
	}

	//try to delete a card from the sacrifice picker
	private void DeleteSacrificeCard(DeckItemVO item)
	{
		if (SacrificeCard == null)
		{
			return;
		}

		SacrificeCard.DragOutItem(item);
	}

	//try to clear all cards from the sacrifice picker
	private void ClearSacrificeCard()
	{
		if (SacrificeCard != null)
		{
			SacrificeCard.ClearSlots();
		}
	}

	//get the gid of sacrifice cards
	private void GetSacrificesGID(ref List<int> cardId)
	{
		if (cardId == null)
		{
			cardId = new List<int>();
		}
		else
		{
			cardId.Clear();
		}

		if (SacrificeCard == null)
		{
			return;
		}

		List<DeckItemVO> cards = SacrificeCard.GetDeckItems();
		foreach (DeckItemVO card in cards)
		{
			if (card != null)
			{
				cardId.Add(card.gid);
			}
		}
	}


	//draged out the sacrifice card handler, remove it from card nagtive
	protected void OnSacrificeDragOut(object sender, SimpleEventArgs args)
	{
		if (SacrificeCard == null)
		{
			return;
		}

		// args.data is expected to hold a list with the StorageItem at index 0 and the DeckItemVO
		// at index 1.
		List<object> param = args.data as List<object>;

		StorageItem item = param[0] as StorageItem;
		DeckItemVO data = param[1] as DeckItemVO;

		if (data != null)
		{
			// Unmarking the card on the page keeps page marks in step with the sacrifice slot.
			picker.CancelItemMarked(data, false);
		}
	}

	//calc the new evolve card value
	private DeckItemVO CalcEvolveValue(DeckItemVO baseCard, DeckItemVO sacrifice)
	{
		// Example: leader at max with HP 1000 gives 100, a sacrifice below max with HP 800 gives
		// 40, and a next card with HP 500 makes 640. The casts to int round toward zero.
		DeckItemVO newCard = new DeckItemVO();

		float addition = 1.0f;
		float sacrificeAddition = 1.0f;

		//calc base card addtion
		if (baseCard.level == baseCard.maxLevel)
			addition = MAX_ADDITION_PERCENT;
		else
			addition = NORMAL_ADDITION_PERCENT;

		float HP = addition * baseCard.HP;
		float ATK = addition * baseCard.ATK;

		//calc sacrifice card addtion
		if (sacrifice.level == sacrifice.maxLevel)
			sacrificeAddition = MAX_ADDITION_PERCENT;
		else
			sacrificeAddition = NORMAL_ADDITION_PERCENT;

		HP += sacrificeAddition * sacrifice.HP;
		ATK += sacrificeAddition * sacrifice.ATK;

		//calc skill addtion
		GDS_CardVO cardData = GetGdsProxy().gds_GetNextEvolveCard(baseCard.id);

		// With no next evolve card, only the two percentage bonuses count.
		if (cardData != null)
		{
			HP += cardData.HP;
			ATK += cardData.ATK;
		}

		newCard.HP = (int)HP;
		newCard.ATK = (int)ATK;

		return newCard;
	}

	//update card story event handler
	public void OnStorageUpdate(object sender, SimpleEventArgs args)
	{
		UIImageButton evolveButton = EvolveTrigger.GetComponent<UIImageButton>();
		//update the base card
		BaseCard.Preview(hero);

		DeckItemVO sacrificeCard = GetSacrificeCard();

		// Without both cards, the preview is cleared in white and the cost is 0, so the evolve
		// button is disabled.
		if (hero == null || sacrificeCard == null)
		{
			NewCardInfoAnim.Preview(null);
			NewCardInfoAnim.SetColor(Color.white);

		}
		else
		{
			DeckItemVO result = CalcEvolveValue(hero, sacrificeCard);

			//update new card information
			NewCardInfoAnim.Preview(result.HP, result.ATK, result.level);
			NewCardInfoAnim.SetColor(Color.green);
		}

		//gas usage
		int value = CalcTotalCost();

		if (lb_costGold != null)
		{
			if (value == 0)
			{
				PrivetorUtilities.Utils.SetLabel(lb_costGold, "-");
				lb_costGold.color = new Color(1, 1, 1, 1);

				evolveButton.isEnabled = false;
			}
			else
			{
				PrivetorUtilities.Utils.SetLabel(lb_costGold, value);

				// The cost is shown in red and the button is disabled when the player cannot pay.
				if (value > PlayerInfoProxy.GetPlayerInfo().gold)
				{
					lb_costGold.color = new Color(1, 0, 0, 1);

					evolveButton.isEnabled = false;
				}
				else
				{
					lb_costGold.color = new Color(1, 1, 1, 1);

					evolveButton.isEnabled = true;
				}
			}
		}
		//addition info
		ShowBaseCardAdditionInfo(hero != null);
		ShowSacrificeCardAdditionInfo(GetSacrificeCard() != null);
	}

	/// <summary>
	/// Label example: "Level 3/10" on the first line and "+5%" on the second. Level &gt;= maxLevel
	/// counts as max here, while CalcEvolveValue tests for ==.
	/// </summary>
	private void SetAdditionContent(ref UILabel content, DeckItemVO owner)
	{
		int level = owner.level;
		int maxLevel = owner.maxLevel;

		string summary = DataStr.getString("common.level");

		summary = summary + " " + owner.level + "/" + owner.maxLevel + "\n" + "+";

		if (level >= maxLevel)
		{
			content.color = new UnityEngine.Color(0.8745098f, 0.78431374f, 0.63529414f);
			summary += "10%";
		}
		else
		{
			content.color = Color.white;
			summary += "5%";
		}

		content.text = summary;
	}

	private void ShowBaseCardAdditionInfo(bool bShow)
	{
		//hide
		if (!bShow)
		{
			BaseCardAdditionInfo.SetActive(false);
			return;
		}

		if (hero == null)
		{
			return;
		}

		BaseCardAdditionInfo.SetActive(true);
		SetAdditionContent(ref BaseCardAdditionContent, hero);
	}

	private void ShowSacrificeCardAdditionInfo(bool bShow)
	{
		//hide
		if (!bShow)
		{
			SacrificeCardAdditionInfo.SetActive(false);
			return;
		}

		DeckItemVO sacrificeCard = GetSacrificeCard();
		if (sacrificeCard == null)
		{
			return;
		}

		SacrificeCardAdditionInfo.SetActive(true);
		SetAdditionContent(ref SacrificeCardAdditionContent, sacrificeCard);
	}
	/************************************/
	/* drag in/drag out helper          */
	/************************************/
	//is this clicker allow to dragin the base card picker
	protected bool WillBaseCardDragIn(UIClicker slot)
	{
		//only when this picker is toggled off do this check
		if (hero != null)
		{
			return false;
		}

		return WillCardDragIn(slot);
	}

	//is this clicker allow to dragin the sacrifice card picker
	protected bool WillSacrificeCardDragIn(UIClicker clicker)
	{
		//only when the picker has empty slot do this check
		StorageItem slot = SacrificeCard.GetEmptySlot();
		if (slot == null)
		{
			return false;
		}

		return WillCardDragIn(clicker);
	}

	//is the card dragged in any picker
	protected bool WillCardDragIn(UIClicker clicker)
	{
		//is scrolling left or right and drag momentum has hit the card with a lot of speed, the card is flicked to this page 
		bool isFastDraggingMomentum = clicker.IsFastDraggingMomentum();

		if (isFastDraggingMomentum)
		{
			//the flick direction should be correct and the speed should not be too small
			if (clicker.GetDraggingMomentum().x >= -1000)
			{
				return false;
			}

			return true;
		}

		return clicker.IsIntersects(DetectionBox.bounds);
	}

	//is the card dragged out of any picker
	protected bool WillCardDragOut(UIClicker slot)
	{
		//is scrolling left or right and drag momentum has hit the card with a lot of speed, the card is flicked to other page 
		bool isFastDraggingMomentum = slot.IsFastDraggingMomentum();

		if (isFastDraggingMomentum)
		{
			//the flick direction should be correct and the speed should not be too small
			if (slot.GetDraggingMomentum().x <= 1000)
			{
				return false;
			}

			return true;
		}

		return !slot.IsIntersects(DetectionBox.bounds);
	}

	/************************************/
	/* package function: page operate   */
	/************************************/

	//set card list on the page
	public void SetCardList()
	{
		_SetCardList();
	}
	//set card list on the page
	public void _SetCardList(List<DeckItemVO> contents = null)
	{

		// Without a leader card the page lists every evolve card in descending order; with one, it
		// lists the cards that can go with it.
		if (hero == null)
		{
			picker.descSort = true;

			List<DeckItemVO> itemVOs;
			if (contents != null)
			{
				itemVOs = contents;
			}
			else
			{
				itemVOs = GetDeckProxy().GetEvolveCards();
			}

			List<UICardPageItemVO> pageCards = new List<UICardPageItemVO>();
			GetPageItemVOs(itemVOs, ref pageCards);

			picker.SetPageContents(pageCards, 1);

		}
		else
		{
			picker.descSort = false;

			List<DeckItemVO> itemVOs;
			if (contents != null)
			{
				itemVOs = contents;
			}
			else
			{
				itemVOs = GetDeckProxy().GetEvolveCards(hero);
			}

			List<UICardPageItemVO> pageCards = new List<UICardPageItemVO>();
			GetPageItemVOs(itemVOs, ref pageCards);

			picker.SetPageContents(pageCards, 1);
		}
	}

	private UICardPageItemVO GetPageItemVO(DeckItemVO itemVO)
	{
		UICardPageItemVO pageItemVO = new UICardPageItemVO();
		pageItemVO.data = itemVO;
		return pageItemVO;
	}

	private void GetPageItemVOs(List<DeckItemVO> itemVOs, ref List<UICardPageItemVO> result)
	{
		// Reuses the caller's list when it is given; otherwise a new one is made.
		if (result != null)
		{
			result.Clear();
		}
		else
		{
			result = new List<UICardPageItemVO>();
		}

		foreach (DeckItemVO itemVO in itemVOs)
		{
			UICardPageItemVO pageItemVO = GetPageItemVO(itemVO);
			result.Add(pageItemVO);
		}
	}

	/************************************/
	/* proxy    : gold deal             */
	/* core     : enough to save        */
	/************************************/
	public int CalcTotalCost()
	{
		if (hero == null)
		{
			return 0;
		}

		DeckItemVO sacrifice = GetSacrificeCard();
		if (sacrifice == null)
		{
			return 0;
		}

		int total = GetGdsProxy().calcEvolveCost(hero, sacrifice);

		return total;
	}

	private DeckItemVO GetSacrificeCard()
	{
		StorageItem slot = SacrificeCard.GetSlot(0);

		if (slot == null)
		{
			return null;
		}

		return slot.data;
	}

	private EvolveProxy GetEvolveProxy()
	{
		return ApplicationFacade.Instance.RetrieveProxy("EvolveProxy") as EvolveProxy;
	}

	private DeckProxy GetDeckProxy()
	{
		return ApplicationFacade.Instance.RetrieveProxy("DeckProxy") as DeckProxy;
	}

	private GDSProxy GetGdsProxy()
	{
		return ApplicationFacade.Instance.RetrieveProxy("gds_proxy") as GDSProxy;
	}

	/// <summary>
	/// hero is set before AddCard and put back if AddCard fails, so hero and the slot agree.
	/// </summary>
	private bool AddBaseCard(DeckItemVO data)
	{
		DeckItemVO oldHero = hero;
		hero = data;

		bool retAdd = BaseCard.AddCard(data);

		if (retAdd)
		{
			return true;
		}

		hero = oldHero;

		return false;
	}

	public void SetContent()
	{
		//In case OnEnable is earlier than Awake

		if (picker == null)
		{
			Init();
		}

		SetCardList();
	}

	private void UpdateStatusBar()
	{
		TopBar.SetStatusValue(EStatusComponentID.ESC_Gold, null);
		TopBar.SetStatusValue(EStatusComponentID.ESC_CardNum, null);
	}

	/// <summary>
	/// The request is sent only when both cards are present and the player can pay a non-zero cost.
	/// </summary>
	public void SaveContent()
	{
		if (hero != null)
		{
			int cost = CalcTotalCost();

			PlayerInfo info = PlayerInfoProxy.GetPlayerInfo();

			if (cost == 0 || cost > info.gold)
			{
				return;
			}

			//get sacrifice gid
			DeckItemVO sacrifice = GetSacrificeCard();

			if (sacrifice == null)
			{
				return;
			}
			GetEvolveProxy().EvolveCards(hero.gid, sacrifice.gid);
		}
	}

	//evolve finished call back
	public void OnEvolveFinishedReply(EvolveResultVO vo)
	{
		if (vo.success)
		{
			//clear both base card and sacrifice card
			DeckItemVO sacrifice = GetSacrificeCard();

			List<DeckItemVO> data = new List<DeckItemVO>();

			data.Add(hero);
			data.Add(sacrifice);
			data.Add(vo.newCard);

			ApplicationFacade.Instance.SendNotification("module_evolve_result", data);

			//update the new base data, should not delete it from the datasource in the same frame
			hero = vo.newCard;
			GetDeckProxy().EvolveDelCard(sacrifice);

			OnBaseCardDragout(null, null);
		}

		//update statusbar ui
		UpdateStatusBar();
	}

	public void UpdateEvolveToolbarState()
	{
		SideButtonGrayVO vo = new SideButtonGrayVO(string.Empty);

		vo.tag = "evolve";
		vo.isGray = true;

		ApplicationFacade.Instance.SendNotification("set_side_bar_gray", vo);
	}

	/// <summary>
	/// Uses &lt;, so a card at or above max level gets the max rate.
	/// </summary>
	public static float GetEvolveAdditionValue(DeckItemVO card)
	{
		if (card.level < card.maxLevel)
		{
			return NORMAL_ADDITION_PERCENT;
		}

		else
		{
			return MAX_ADDITION_PERCENT;
		}
	}
	/***************************************************/
	/* confirm when a card is not maxleveled           */
	/***************************************************/
	private void OnEvolveButtonClicked(GameObject go)
	{
		//hero and the sacrifice card should not be missing
		if (hero == null)
		{
			return;
		}

		DeckItemVO sacrifice = GetSacrificeCard();
		if (sacrifice == null)
		{
			return;
		}

		//calc the addtion of evolve
		float result = GetEvolveAdditionValue(hero);

		//critical test
		if (hero.level < hero.maxLevel || sacrifice.level < sacrifice.maxLevel)
		{
			ClanAvatar.setTexturePath("FTE/head_" + PlayerInfoProxy.GetPlayerInfo().clan, false);

			// The popup text is filled with 5 as its argument.
			string content = DataStr.getString("dfte.evolve.popup", 5f);
			ConfirmContent.text = content;

			ConfirmDialog.SetActive(true);

			// While the dialog is open the back key presses Cancel; both dialog buttons remove
			// that registration again.
			EscapeResponseManager.RegisterResponse(CancelButton.gameObject, "OnClick", 1);
		}
		else
		{
			ApplicationFacade.Instance.SendNotification("module_evolve_ac_evolve");
		}
	}

	private void OnContinueEvolve(GameObject obj)
	{
		//hide the warning dialog
		ConfirmDialog.SetActive(false);
		EscapeResponseManager.UnRegisterResponse(CancelButton.gameObject);

		ApplicationFacade.Instance.SendNotification("module_evolve_ac_evolve");
	}

	private void OnCancelEvolve(GameObject obj)
	{
		EscapeResponseManager.UnRegisterResponse(CancelButton.gameObject);

		ConfirmDialog.SetActive(false);
	}

	/************************************/
	/* card page item operate           */
	/************************************/
	
	//show the card info when the card is clicked
	public PageEventHandlerResult OnCardItemClicked(UICardPageItem card)
	{
		return new PageEventHandlerResult()
		{
			errorId = PageEventHandlerResultId.SHOWINFO
		};
	}

	//allow a item to be marked.
	protected PageEventHandlerResult OnCardItemMarkedInquire(UICardPageItem item, bool bDesiredMarked)
	{
		PageEventHandlerResult result;
		result = new PageEventHandlerResult();
		result.errorId = PageEventHandlerResultId.NOTHING;

		//mark a item
		if (bDesiredMarked)
		{
			//only when item is overlayed by card source can be draged out successful
			bool bRet = WillSacrificeCardDragIn(item);

			// Marking is allowed only where a drag-in would be accepted, so a tap cannot fill the
			// slot in a way a drag could not.
			if (bRet) result.errorId = PageEventHandlerResultId.MARK;

			return result;
		}
		//cancel a item,  mark status is removed
		else
		{
			//only when item is overlayed by card source can be draged out successful
			bool bRet = WillCardDragOut(item);

			if (bRet) result.errorId = PageEventHandlerResultId.MARK;

			return result;
		}
	}

	//the item is marked or marked cancelled
	protected void OnCardItemMarkedNotification(UICardPageItem item, bool bDesiredMarked)
	{
		if (bDesiredMarked)
		{
			AddSacrificeCard(item.GetInnerData());
		}
		else
		{
			DeleteSacrificeCard(item.GetInnerData());
		}
	}

	public GameObject PingObjectByName(string tag)
	{
		try
		{
			// FindGameObjectsWithTag throws for an undefined tag; that is logged and null is
			// returned.
			GameObject[] gos = GameObject.FindGameObjectsWithTag(tag);
			if (gos != null && gos.Length > 0)
			{
				return gos[0];
			}

			return null;
		}
		catch (System.Exception e)
		{
			Debug.LogWarning(e);
			return null;
		}
	}
}
