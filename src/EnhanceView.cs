using System.Collections.Generic;
using UnityEngine;

/*
* card enhance page
*/
/// <summary>
/// A card dropped on the preview (or, with no leader yet, a card whose mark is tapped) becomes the
/// leader; the cards marked on the page after that, or dropped on the preview, are its feeders. The
/// page shows the cost (red above the player's gold) and the leader after feeding, by GDSProxy's
/// rules; SaveContent sends the enhance.
/// </summary>
public class EnhanceView : MonoBehaviour
{
	public StorageLeader BaseCard;                  //leader card slot

	public UICardPage CardPickerPrefab;             //cardpage prefab
	public UICardPage picker = null;                //card page

	public UILabel lb_costGold = null;              //total cost
	public BoxCollider PreviewPart;                 //preview part detection box
	public AniHeroInfo NewCardInfo;                 //gains of this enhance
	public UILabel lb_newLevel;                     //level after this enhance
	public UISlider expBar;                         //exp after this enhance
	public UILabel VIPTips;

	private DeckItemVO hero = null;                 //leader card

	void Awake()
	{
		Init();
	}

	void Init()
	{
		if (CardPickerPrefab == null || picker != null)
		{
			return;
		}
		Transform parent = gameObject.transform.FindChild("__CARD_PAGE_PARENT");
		picker = GameObject.Instantiate(CardPickerPrefab) as UICardPage;
		picker.isShowMarkButton = true;
		picker.transform.parent = parent != null ? parent : transform;
		picker.transform.localScale = Vector3.one;
		picker.transform.localPosition = Vector3.zero;

		picker.dropHandler += OnCardDragIn;
		picker.clickHandler += OnCardItemClicked;
		picker.markCardHandler += OnCardItemMarkedInquire;
		picker.markCardNatification += OnCardItemMarkedNotification;

		BaseCard.StorageUpdateHandler += OnStorageUpdate;
		BaseCard.DragOutHandler += OnBaseCardDragout;
		BaseCard.DragOutDetectHandler = WillCardDragOut;
	}

	void Update()
	{
		// No card profile and no page scrolling while a tutorial screen is up.
		CardBrowser.bCouldNotBeShown = FTEMediator.bIsInFTEScreen;
		picker.canDragY = !FTEMediator.bIsInFTEScreen;
	}

	public void Clear()
	{
		hero = null;
		BaseCard.ClearSlots();
		if (picker != null)
		{
			picker.CancelItemsMarked();
		}
		OnStorageUpdate(null, null);
	}

	public void SetContent()
	{
		Init();
		VIPTips.text = ApplicationVO.IsFeatureOn(ApplicationVO.FEATURE_VIP) ? MergeProxy.getVipEnhanceTip(PlayerInfoProxy.GetPlayerInfo().VIPLV) : string.Empty;
		_SetCardList();
		OnStorageUpdate(null, null);
	}

	//without a leader every card is listed; with one, the cards that can feed it
	private void _SetCardList()
	{
		MergeProxy proxy = GetMergeProxy();
		List<DeckItemVO> cards = hero == null ? proxy.GetHeroCards() : proxy.GetTrashCards();
		if (hero != null)
		{
			cards.RemoveAll(c => c.gid == hero.gid);
		}
		picker.descSort = hero == null;
		picker.SetPageContents(cards.ConvertAll(c => new UICardPageItemVO(c)), 1);
	}

	private List<DeckItemVO> GetFeeders()
	{
		List<DeckItemVO> feeders = new List<DeckItemVO>();
		if (hero != null)
		{
			picker.GetMarkedCards(ref feeders);
		}
		return feeders;
	}

	public DeckItemVO GetASacrifice()
	{
		return hero == null ? null : picker.GetAMarkedCard();
	}

	public int CalcTotalCost()
	{
		List<DeckItemVO> feeders = GetFeeders();
		return feeders.Count == 0 ? 0 : GetGdsProxy().CalcEnhanceCost(hero, feeders);
	}

	private bool CanSave()
	{
		int cost = CalcTotalCost();
		return cost > 0 && cost <= PlayerInfoProxy.GetPlayerInfo().gold;
	}

	public void SetLeader(DeckItemVO data)
	{
		hero = data;
		_SetCardList();
		BaseCard.AddCard(data);
		ApplicationFacade.Instance.SendNotification("fte_finish_draging");
	}

	/// <summary>
	/// A locked or in-party card is refused with its error; any other card is marked as a feeder.
	/// </summary>
	private PageEventHandlerResult FeederResult(DeckItemVO data)
	{
		PageEventHandlerResult result = new PageEventHandlerResult();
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
			result.errorId = PageEventHandlerResultId.MARK;
			result.arguments = new SimpleEventArgs(true);
		}
		return result;
	}

	public PageEventHandlerResult OnCardDragIn(UICardPageItem card)
	{
		if (!WillCardDragIn(card))
		{
			return new PageEventHandlerResult();
		}
		if (hero == null)
		{
			SetLeader(card.GetInnerData());
			return new PageEventHandlerResult();
		}
		return FeederResult(card.GetInnerData());
	}

	public PageEventHandlerResult OnCardItemClicked(UICardPageItem card)
	{
		return new PageEventHandlerResult() { errorId = PageEventHandlerResultId.SHOWINFO };
	}

	protected PageEventHandlerResult OnCardItemMarkedInquire(UICardPageItem item, bool bDesiredMarked)
	{
		if (!bDesiredMarked)
		{
			return new PageEventHandlerResult() { errorId = PageEventHandlerResultId.MARK };
		}
		if (hero == null)
		{
			SetLeader(item.GetInnerData());
			return new PageEventHandlerResult();
		}
		return FeederResult(item.GetInnerData());
	}

	protected void OnCardItemMarkedNotification(UICardPageItem item, bool bDesiredMarked)
	{
		OnStorageUpdate(null, null);
	}

	//the leader dragged out: no leader and no feeders
	protected void OnBaseCardDragout(object sender, SimpleEventArgs args)
	{
		hero = null;
		picker.CancelItemsMarked();
		_SetCardList();
	}

	protected bool WillCardDragIn(UIClicker clicker)
	{
		//a fast flick to the left drops the card in
		if (clicker.IsFastDraggingMomentum())
		{
			return clicker.GetDraggingMomentum().x < -1000;
		}
		return clicker.IsIntersects(PreviewPart.bounds);
	}

	protected bool WillCardDragOut(UIClicker slot)
	{
		//a fast flick to the right drags the card out
		if (slot.IsFastDraggingMomentum())
		{
			return slot.GetDraggingMomentum().x > 1000;
		}
		return !slot.IsIntersects(PreviewPart.bounds);
	}

	//leader, preview and cost after any change of leader or feeders
	public void OnStorageUpdate(object sender, SimpleEventArgs args)
	{
		BaseCard.Preview(hero);
		List<DeckItemVO> feeders = GetFeeders();
		DeckItemVO after = hero;
		if (feeders.Count > 0)
		{
			after = GetGdsProxy().CalcEnhancedPreview(hero, feeders, PlayerInfoProxy.GetPlayerInfo().VIPLV);
			NewCardInfo.Preview(after, hero);
			NewCardInfo.SetColor(Color.green);
		}
		else
		{
			NewCardInfo.Preview(null);
			NewCardInfo.SetColor(Color.white);
		}
		lb_newLevel.text = after == null ? "-" : after.level.ToString();
		expBar.sliderValue = (after == null || after.EXP == 0) ? 0f : (float)after.exp / after.EXP;

		int cost = CalcTotalCost();
		PrivetorUtilities.Utils.SetLabel(lb_costGold, cost == 0 ? "-" : cost.ToString());
		lb_costGold.color = cost > PlayerInfoProxy.GetPlayerInfo().gold ? Color.red : Color.white;

		UpdateEnhanceToolbarState();
	}

	/// <summary>
	/// The save button is grey until the leader has feeders that the player can pay for.
	/// </summary>
	public void UpdateEnhanceToolbarState()
	{
		ApplicationFacade.Instance.SendNotification("set_side_bar_gray", new SideButtonGrayVO("save_merge", !CanSave()));
	}

	/// <summary>
	/// The request is sent only when the leader has feeders and the player can pay the cost.
	/// </summary>
	public void SaveContent()
	{
		if (!CanSave())
		{
			return;
		}
		GetMergeProxy().EnhanceCard(hero.gid, GetFeeders().ConvertAll(c => c.gid));
	}

	//the feeders are gone and the leader is the enhanced card
	public void OnEnhanceFinishedReply(EnhanceResultVO vo)
	{
		if (vo == null || !vo.success)
		{
			return;
		}
		MergeProxy proxy = GetMergeProxy();
		foreach (DeckItemVO feeder in GetFeeders())
		{
			proxy.DelCard(feeder.gid);
		}
		proxy.DelCard(hero.gid);
		proxy.AddCard(vo.newCard);

		hero = vo.newCard;
		_SetCardList();
		BaseCard.GetSlot(0).DragIn(hero);
	}

	private MergeProxy GetMergeProxy()
	{
		return ApplicationFacade.Instance.RetrieveProxy(MergeProxy.NAME) as MergeProxy;
	}

	private GDSProxy GetGdsProxy()
	{
		return ApplicationFacade.Instance.RetrieveProxy("gds_proxy") as GDSProxy;
	}

	public GameObject PingObjectByName(string tag)
	{
		try
		{
			GameObject[] gos = GameObject.FindGameObjectsWithTag(tag);
			return (gos != null && gos.Length > 0) ? gos[0] : null;
		}
		catch (System.Exception e)
		{
			Debug.LogWarning(e);
			return null;
		}
	}
}
