/*
 * Shows the full detail of one card: the card art on the left, its stats, skill and combo icons on
 * the right, a VIP gacha retry panel, and a lock marker. The mediator calls SetContent. With
 * animation, the card flies in from the last tapped UI object and grows from a tiny scale. After
 * that, the combo icons slide in one by one. The view reports back through eventHandler
 * ("animEnd", "comboCard", "card_stats_fte") and cardClickHandler. The static IsInAnimation flag
 * and the cancelAble and comboFlyEnd fields decide when clicks and tap-to-close are accepted. The
 * FTE helpers at the end give the tutorial screen regions and objects to point at.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardBrowser : MonoBehaviour
{
	/// <summary>
	/// Z used for the root BoxCollider center while the fly-in runs. It is also the resting Z when
	/// the FTE server mode is on.
	/// </summary>
	private const float FTE_HOLLOW_MASK_BOX_COLLIDER_POSITION = -200f;

	public UITexture bgBlack;
	public GameObject animNode;

	private TweenPosition animPositionTween;
	private TweenScale animScaleTween;

	private CardMultiLayer card_ml;
	public CardMultiLayer cardPrefab_ml;

	private CardSimple card;
	public CardSimple cardPrefab;

	public GameObject go_leftPanel;

	public UILabel lb_name;
	public UILabel lb_rare;
	public UILabel lb_lv;
	public UILabel lb_maxLv;
	public UILabel lb_character;
	public UILabel lb_hp;
	public UILabel lb_atk;
	public UILabel lb_cost;
	public UILabel lb_skill_desc;
	public UILabel lb_skill_name;
	public GameObject[] stars;
	public GameObject[] evolveLevel;
	public OTA_UITexture[] comboList;

	public EXT_UITexture bgPanel;
	public EXT_UITexture comboBar;
	public EXT_UITexture splitBar;
	public EXT_UITexture comboBG;

	public UIImageButton vipRetryButton;
	public UILabel vipRetryCount;
	public GameObject vipRetryPanel;
	
	/// <summary>
	/// Set by BeforeCloseSelf and cleared by CloseSelf.
	/// </summary>
	private bool bClosing = false;

	/// <summary>
	/// Static so the mediator can refuse new show requests while a fly-in runs. Set in
	/// BeginAnimation and cleared in OnAnimationEnd and OnDisable. BeginCorutineAnim polls it to
	/// learn when the fly-in has ended.
	/// </summary>
	public static bool IsInAnimation = false;

	/// <summary>
	/// Single callback slot set by the mediator. It receives "animEnd", "comboCard" with the tapped
	/// DeckItemVO, and "card_stats_fte".
	/// </summary>
	public System.Action<string,object> eventHandler;

	public UISprite lockStatusSprite;

	public GameObject comboDetail;
	public UILabel comboName;
	public UILabel comboDesc;
	public OTA_UITexture comboIcon;
	public Card[] comboCards;
	public DeckItemVO data;
	/// <summary>
	/// Combo count of the shown card, set by UpdateRightPanel. It decides how many combo icons
	/// slide in and whether the tutorial step may start.
	/// </summary>
	private int comboCount;

	/// <summary>
	/// The mediator checks this before handling most show requests.
	/// </summary>
	public static bool bCouldNotBeShown = false;

	public delegate void CardClickEvent(DeckItemVO card);
	int CardBaseID = 0;
	/// <summary>
	/// One slide-in tween per comboList entry, in the same order, built in Awake. Entry i moves the
	/// parent node of comboList[i].
	/// </summary>
	List<TweenPosition> comboTweenList = new List<TweenPosition>();
	/// <summary>
	/// False while UpdateRightPanel rebuilds the panel and true once it has finished.
	/// </summary>
	private bool CardSkillComboIconsSetted;
	/// <summary>
	/// Collider Z to return to after the fly-in. It is chosen again on every SetContent call.
	/// </summary>
	private float DesiredBoxColliderZ;

	/// <summary>
	/// Corner marker pairs for the regions that FTEDetailRegion projects to screen space.
	/// </summary>
	public Transform combotopleft;
	public Transform combobottomright;
	public Transform detailtopleft;
	public Transform detailbottomright;
	public Transform skilltopleft;
	public Transform skillbottomright;
	public Transform combodetailtopleft;
	public Transform combodetailbottomright;

	public GameObject closeButton;

	/// <summary>
	/// World position of the tapped object, captured in BeginAnimation as the start point of the
	/// fly-in.
	/// </summary>
	Vector3 lastHitPositon = Vector3.zero;
	
    /// <summary>
    /// Runs once. It sets up the dim background, two idle 0.2 s tweens on animNode, both card views
    /// under the left panel, click wiring, and one idle slide-in tween per combo icon.
    /// </summary>
    private void Awake()
    {
    
        Shader shader = Shader.Find("Unlit/Transparent Colored");
        bgBlack.material = new Material(shader);
        // 219/255 gives black at about 86% opacity.
        bgBlack.color = new Color(0, 0, 0, 219.0f / 255);
       

        // Begin starts the tween at once, with animNode's current layout position and scale as
        // targets. The lines that follow disable both tweens so they stay idle until
        // BeginCorutineAnim resets and plays them.
        animPositionTween = TweenPosition.Begin(animNode, 0.2f, animNode.transform.localPosition);
        
        animScaleTween = TweenScale.Begin(animNode, 0.2f, animNode.transform.localScale);

        animPositionTween.enabled = false;
        animScaleTween.enabled = false;

        // Both card prefabs are created here, and SetContent shows one of them according to
        // resType.
        card = Instantiate(cardPrefab) as CardSimple;
        card.transform.parent = go_leftPanel.transform;
        card.transform.localPosition = new Vector3(0, 0, -1);
        card.transform.localScale = new Vector3(1, 1, 1);
        card.GetComponentInChildren<UIClicker>().singleClickHandler += OnCardClick;

        card_ml = Instantiate(cardPrefab_ml) as CardMultiLayer;
        card_ml.transform.parent = go_leftPanel.transform;
        card_ml.transform.localPosition = new Vector3(0, 0, -1);
        card_ml.transform.localScale = new Vector3(1, 1, 1);
        card_ml.GetComponentInChildren<UIClicker>().singleClickHandler += OnCardClick;


        UIEventListener.Get(vipRetryButton.gameObject).onClick = onRetryClick;
        UIEventListener.Get(closeButton).onClick = onClose;

		// Each icon's parent node is what moves and is toggled. Its tween starts 1000 units to the
		// right and ends at the layout position over 0.3 s.
		foreach(OTA_UITexture tex in comboList) {
			GameObject iconRoot = tex.gameObject.transform.parent.gameObject;
			Vector3 end = iconRoot.transform.localPosition;
			TweenPosition tweener = iconRoot.AddComponent<TweenPosition>();
			tweener.enabled = false;
			tweener.from = end + new Vector3(1000,0,0);
			tweener.to = end;
			tweener.duration = 0.3f;
			comboTweenList.Add(tweener);
		}
    }


	/// <summary>
	/// Textures are loaded on every enable and released again in OnDisable. If a card is already
	/// set, the tutorial check starts again.
	/// </summary>
	void OnEnable() {

        bgPanel.setTexturePath("UI/cardProfile_bg", false);
        comboBar.setTexturePath("UI/combo_bar", false);
        splitBar.setTexturePath("UI/cardProfile_split", false);
        comboBG.setTexturePath("UI/combo_bg", false);

		if(data != null) {
			StartCoroutine("Card_Stats_FTE");
		}
        // Under the same condition the mediator shows the side toolbar, and here the browser is
        // shifted left by 65 and shrunk to 85%.
        if (CardBrowserMediator.canToogleLockCard && FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage))
        {
            ScreenAdapter screen = this.gameObject.GetComponent<ScreenAdapter>();

            screen.adp_offset.x = -65;
            this.gameObject.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        }


			
	}
	
	/// <summary>
	/// Clearing the static flag keeps a browser disabled mid-animation from blocking later show
	/// requests. StopAllCoroutines ends the fly-in and tutorial coroutines.
	/// </summary>
	void OnDisable() {
		IsInAnimation = false;
        TextureHelper.UnloadTexture(bgPanel);
        TextureHelper.UnloadTexture(comboBar);
        TextureHelper.UnloadTexture(splitBar);
        TextureHelper.UnloadTexture(comboBG);
		StopAllCoroutines();

		if (FTEProxy.curStageID == "6") {
			FTEProxy ftep = ApplicationFacade.Instance.RetrieveProxy("FTEProxy") as FTEProxy;
		}


	}
	
    void onRetryClick(GameObject go)
    {
        // Passes the current card so the retry handler knows which pull to redo.
        ApplicationFacade.Instance.SendNotification("gachaVipRetry",data);
    }

    void onClose(GameObject go)
    {
        ApplicationFacade.Instance.SendNotification("card_browser_back");
        GachaProxy gp = ApplicationFacade.Instance.RetrieveProxy("GachaProxy") as GachaProxy;
        // Clearing isSingleGacha keeps the retry panel hidden on the next SetContent, because that
        // panel requires the flag.
        gp.isSingleGacha = false;
        
    }

    /// <summary>
    /// Fills the labels from string keys built from the card's ids. For example, skillId 12 reads
    /// "skill.desc.12" and "skill.name.12".
    /// </summary>
    void UpdateRightPanel(DeckItemVO vo)
    {
		CardSkillComboIconsSetted = false;
        PrivetorUtilities.Utils.SetLabel(lb_name,DataStr.getString("card.name." + vo.id));


        PrivetorUtilities.Utils.SetLabel(lb_lv,DataStr.getString("common.card.lv",vo.level));

        PrivetorUtilities.Utils.SetLabel(lb_maxLv, DataStr.getString("common.card.maxlv", vo.maxLevel));
        PrivetorUtilities.Utils.SetLabel(lb_rare, DataStr.getString("card.rare." + vo.star));
        PrivetorUtilities.Utils.SetLabel(lb_skill_desc,DataStr.getString("skill.desc."+vo.skillId));
        PrivetorUtilities.Utils.SetLabel(lb_skill_name,DataStr.getString("skill.name." + vo.skillId));

        PrivetorUtilities.Utils.SetLabel(lb_hp,vo.HP);
        PrivetorUtilities.Utils.SetLabel(lb_atk,vo.ATK);
        PrivetorUtilities.Utils.SetLabel(lb_cost,vo.cost);
        

        // Expects at least ten star objects. A 3-star card shows stars 0 to 2 and hides 3 to 9.
        for (int i = 0; i < 10;++i )
        {
            stars[i].SetActive(i < vo.star);
        }

        // Four evolve markers. An evolveLevel of 2 shows markers 0 and 1.
        for (int j = 0; j < 4; ++j)
        {
            evolveLevel[j].SetActive(j < vo.evolveLevel);
        }

        // hide all combo list nodes; each is made visible through its root node
        for (int i = 0; i < comboList.Length; ++i)
        {
            comboList[i].gameObject.transform.parent.gameObject.SetActive(false);
        }
		
		CardBaseID = vo.baseId;
		// Combos are looked up by base id, so every copy or evolution sharing that base shows the
		// same combos.
		List <ComboItemVO> voList = DeckProxy.GetComboListByCardID(vo.baseId);
		comboCount = 0;
        if (voList != null)
        {
            int i = 0;
            // Each combo takes the next icon slot in order. The slot's listener carries the
            // ComboItemVO, which ShowComboDetail reads back.
            foreach (ComboItemVO comboItemVO in voList)
            {
                HDebug.Log("comboItemVO is " + comboItemVO.skill + "  index: " + i + "  comboList size: " + comboList.Length + "\n");


                comboList[i].SetComboIcon(comboItemVO.skill.ToString());
                comboList[i].gameObject.transform.parent.gameObject.SetActive(true);
                UIEventListener.Get(comboList[i].gameObject).parameter = comboItemVO;
                UIEventListener.Get(comboList[i].gameObject).onClick = ShowComboDetail;
                ++i;
            }
	        comboCount = voList.Count;
        }
		CardSkillComboIconsSetted = true;
    }
	
	/// <summary>
	/// Main entry from the mediator. A null vo still closes the combo detail, resets the collider Z
	/// and restarts the animation state, but leaves the previous card's visuals in place.
	/// </summary>
	public void SetContent(DeckItemVO vo,bool bAnim)
    {
	    data = vo;
	    if (vo != null)
	    {
	        // resType 0 uses the simple card and 1 the multi-layer card. Any other value hides
	        // both.
	        card.gameObject.SetActive(vo.resType == 0);
            card_ml.gameObject.SetActive(vo.resType == 1);

            if (vo.resType == 0)
            {
                card.SetContent(vo);
            }
            else
            {
                card_ml.SetContent(vo);
            }

	        UpdateRightPanel(vo);
	        PlayCardSound(vo);

            GachaProxy gp = ApplicationFacade.Instance.RetrieveProxy("GachaProxy") as GachaProxy;
            PlayerInfoProxy pp = ApplicationFacade.Instance.RetrieveProxy("PlayerInfoProxy") as PlayerInfoProxy;

            // The retry panel appears only when the last single gacha pull produced this card, a
            // retry is allowed and the story stage is done. Its button is enabled only while VIP
            // time remains.
            if (gp.gachaCanRetry && gp.isSingleGacha && gp.lastGachaId == vo.id && FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage))
            {
                vipRetryPanel.SetActive(true);

                vipRetryCount.text = string.Format(DataStr.getString("vip.gacha.text.cardTimes"), gp.gachaRetryCount);
                if (PlayerInfoProxy.GetPlayerInfo().VIPLeftSecs > 0)
                {
                    vipRetryButton.isEnabled = true;
                }
                else
                {
                    vipRetryButton.isEnabled = false;
                }
            }
            else
            {
                vipRetryPanel.SetActive(false);
            }
	    }

		CloseComboDetail();

		if(DServerConnection.enableFTEServer) {
        	DesiredBoxColliderZ = FTE_HOLLOW_MASK_BOX_COLLIDER_POSITION;
		} else {
        	DesiredBoxColliderZ = 0;
		}
		
		// Tap-to-close stays blocked until the animation or the tutorial check grants it.
		cancelAble = false;
		if (bAnim)
        {
		    comboFlyEnd = false;
	        // UICamera.lastHit is the object just tapped, so the card flies out from it.
	        BeginAnimation(UICamera.lastHit.transform);
        }
		else {
			// Without animation, the combo icons keep the state UpdateRightPanel left them in, and
			// the tutorial check starts at once.
			comboFlyEnd = true;
			StartCoroutine("Card_Stats_FTE");
		}
        lockStatusSprite.enabled = false;

        if (CardBrowserMediator.canToogleLockCard && FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage))
        {
            RefreshLockButton();
        }
    }
    

	/// <summary>
	/// A gid above zero marks an owned card instance. A locked card shows the sprite and turns the
	/// side button into "unlock", while an unlocked one gets "lock". For a card that is not owned,
	/// the lock button is disabled and greyed.
	/// </summary>
	public void RefreshLockButton()
	{
		lockStatusSprite.enabled = false;
			
		if(data!=null)
		{
			// exist card
			if(data.gid>0)
			{
		        if(data.IsLocked)
		        {
		            lockStatusSprite.enabled = true;

                    ApplicationFacade.Instance.SendNotification("update_side_tool_bar_sprite", new SideButtonDataVO("card_lock", "UnlockInventory", "card.status.unlock", string.Empty));
		        }
		        else
		        {
                    ApplicationFacade.Instance.SendNotification("update_side_tool_bar_sprite", new SideButtonDataVO("card_lock", "card_lock", "card.status.lock", string.Empty));
		        }
			}
			else
			{
				ApplicationFacade.Instance.SendNotification("enable_side_bar", new SideButtonActionVO("card_lock", false));
				ApplicationFacade.Instance.SendNotification("set_side_bar_gray", new SideButtonGrayVO("card_lock", true));
			}
		}
	}

	#region Touch Protection
	/// <summary>
	/// Drops every tracked touch so a touch begun before the switch does not carry across it. It
	/// then moves the root BoxCollider's Z to -200 while animating and back to DesiredBoxColliderZ
	/// afterwards.
	/// </summary>
	void SetProtectionColliderForAnimation (bool bTop)
	{
        for (int i = 0; i < Input.touchCount; i++)
        {
            UICamera.RemoveTouch(i);
        }
		float newZ = bTop ? FTE_HOLLOW_MASK_BOX_COLLIDER_POSITION : DesiredBoxColliderZ;
		BoxCollider bc = this.gameObject.GetComponent<BoxCollider> ();
		if (bc != null) {
			Vector3 c = bc.center;
			c.z = newZ;
			bc.center = c;
		}
	}
	#endregion

	public void BeginAnimation(Transform trans)
    {
	    IsInAnimation = true;
	    
        lastHitPositon = trans.position;
		SetProtectionColliderForAnimation(true);
        StartCoroutine(BeginCorutineAnim());

    }

    /// <summary>
    /// Called by name from the position tween's finish callback. Clearing IsInAnimation also
    /// releases the wait loop in BeginCorutineAnim, which then slides the combo icons in. Setting
    /// animNode's z to -10 places the finished card in front.
    /// </summary>
    public void OnAnimationEnd()
    {
        IsInAnimation = false;
		SetProtectionColliderForAnimation(false);
        if (eventHandler != null)
        {
            eventHandler.Invoke("animEnd",null);
        }

        var position = animNode.transform.localPosition;
        position.z = -10;
        animNode.transform.localPosition = position;

        StartCoroutine("Card_Stats_FTE");
    }

    public void BeforeCloseSelf()
    {
        bClosing = true;
    }
    
    public void CloseSelf()
    {
        if (bClosing)
        {
            bClosing = false;
        }
    }

    /// <summary>
    /// Ignored during unfinished tutorial stage 6, during the fly-in, and until the combo icons
    /// have finished arriving.
    /// </summary>
    public void OnCardClick(object obj, System.EventArgs arg)
    {
		if(FTEMediator.bIsInFTEScreen && FTEProxy.curStageID == "6" && !FTEProxy.IsStageComplete(6)) {
			return;
		}
        if (data != null && !IsInAnimation && comboFlyEnd)
        {
            cardClickHandler(data);

        }
    }

    /// <summary>
    /// The mediator subscribes in its constructor.
    /// </summary>
    public event CardClickEvent cardClickHandler;
    
    public event EventHandler<SimpleEventArgs> comboCardClickHandler;

    public void OnComboCardClick(int cardId)
    {
        HDebug.Log("OnComboCardClick, cardId is"+cardId+"\n");
        if (comboCardClickHandler != null && !IsInAnimation)
        {
            comboCardClickHandler.Invoke(this, new SimpleEventArgs(cardId));
        }
    }

	/// <summary>
	/// True when a tap on the browser background may close it (see OnClick).
	/// </summary>
	public bool cancelAble;
	/// <summary>
	/// True once the combo icons have finished sliding in. Card clicks are ignored until then.
	/// </summary>
	private bool comboFlyEnd;
    /// <summary>
    /// Stops any pending tutorial check and allows closing before the stage-6 filter runs. During
    /// that stage, only the first combo icon opens its detail.
    /// </summary>
    public void ShowComboDetail(GameObject obj)
    {
		StopCoroutine("Card_Stats_FTE");
		cancelAble = true;

		if(FTEMediator.bIsInFTEScreen && FTEProxy.curStageID == "6" && !FTEProxy.IsStageComplete(6) && obj != comboList[0].gameObject) {
			return;
		}

		ApplicationFacade.Instance.SendNotification("fte_command_msg", "fte_command_card_stats_combo");


		ComboItemVO vo = (UIEventListener.Get(obj).parameter as ComboItemVO);
        comboDetail.SetActive(true);
        comboName.text = DataStr.getString("skill.name."+vo.skill);
        comboDesc.text = DataStr.getString("skill.effect."+vo.skill);

        // Four member slots. A combo with 2 deckItems shows slots 0 and 1, and each shown slot's
        // listener carries its DeckItemVO for ClickComboCard.
        for (int i = 0; i < 4; ++i)
        {
            comboCards[i].gameObject.SetActive(i < vo.deckItems.Count);
            if (i < vo.deckItems.Count)
            {
                comboCards[i].setSmallCardId(vo.deckItems[i].id, true);
                UIEventListener l = UIEventListener.Get(comboCards[i].gameObject);
                l.parameter = vo.deckItems[i];
                l.onClick = ClickComboCard;
            }
        }
		// With the card colliders off, taps on the card cannot open card details while the combo
		// popup is open. CloseComboDetail turns them back on.
		card.gameObject.collider.enabled=false;
		card_ml.gameObject.collider.enabled=false;

        comboIcon.SetComboIcon(vo.skill.ToString());
		
        SoundHelper.PlaySFX("SFX/Card/SkillClick");
    }

    public void CloseComboDetail()
    {
        comboDetail.SetActive(false);
		card.gameObject.collider.enabled=true;
		card_ml.gameObject.collider.enabled=true;

		ApplicationFacade.Instance.SendNotification("fte_command_msg", "fte_command_card_lock");
    }
    
    /// <summary>
    /// Handles taps on the browser's own collider. When the side toolbar mode is active, this path
    /// never closes the browser, so closing goes through the close button.
    /// </summary>
    public void OnClick()
    {
		if(!CardBrowserMediator.canToogleLockCard || !FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage))
		{
	        if (cancelAble)
	        {
	            onClose(this.gameObject);
	        }
		}
    }

    public void ClickComboCard(GameObject obj)
    {
        // The listener parameter was set in ShowComboDetail. This local hides the data field.
        DeckItemVO data = obj.GetComponent<UIEventListener>().parameter as DeckItemVO;
        if (eventHandler != null)
        {
            eventHandler.Invoke("comboCard", data);
        }
    }

    /// <summary>
    /// Resets the combo tweens and the scale tween, then waits one frame before ScreenAdapter
    /// readjusts. The tap point is converted into animNode's parent space, so the card grows from
    /// 0.01 scale at that point to its layout place. After the fly-in, every slot is stepped
    /// through at 0.2 s intervals and those past comboCount are hidden. For example, with 2 combos
    /// and 5 slots, 2 icons appear and the loop lasts about 1 s. With combos present, cancelAble is
    /// instead granted by Card_Stats_FTE.
    /// </summary>
    private IEnumerator BeginCorutineAnim()
    {
		foreach (TweenPosition t in comboTweenList)
        {
            t.ResetToBegin();
            t.gameObject.SetActive(false);
        }

        animScaleTween.from = new Vector3(0.01f, 0.01f, 0.01f);
        animScaleTween.ResetToBegin();
		
		yield return null;
		
		base.gameObject.GetComponent<ScreenAdapter>().ReAdjust();
		
		Vector3 posFrom = animNode.transform.parent.worldToLocalMatrix.MultiplyPoint(lastHitPositon);
		animPositionTween.from = posFrom;
		animPositionTween.ResetToBegin();
		
        animPositionTween.eventReceiver = this.gameObject;
        animPositionTween.callWhenFinished = "OnAnimationEnd";
		
        animPositionTween.Play(true);
        animScaleTween.Play(true);
        while (IsInAnimation)
        {
            yield return null;
        }

        int index = 0;
        while(index < comboTweenList.Count) {
            comboTweenList[index].gameObject.SetActive(index < comboCount);
            comboTweenList[index].Play(true);
            index++;
            yield return new WaitForSeconds(0.2f);                        
        }
        if (comboCount == 0)
        {
            cancelAble = true;
        }
		comboFlyEnd = true;
    }
	
	/// <summary>
	/// Cards 91005 and 91006 have their own sounds, and multi-layer cards of clan 2 play the Druid
	/// sound. All other cards are silent.
	/// </summary>
	public void PlayCardSound(DeckItemVO vo){
		if(vo.id == 91005){
			SoundHelper.PlaySFX("SFX/Card/Turkey");
		}
		else if(vo.id == 91006){
			SoundHelper.PlaySFX("SFX/Card/Reindeer");
		}
		else if(vo.clan==2 && vo.resType==1){
			SoundHelper.PlaySFX("SFX/Card/Druid");
		}
	}




	// FTE methods start

	public Vector4 FTEDetailRegion(string holemask) {
        Transform ttoplable = detailtopleft;
        Transform bbottomlable = detailbottomright;
        if (holemask == "fte_hole_stars")
        {

            ttoplable = detailtopleft;
            bbottomlable = detailbottomright;
        }
        else if (holemask == "fte_hole_combo")
        {

            ttoplable = combotopleft;
            bbottomlable = combobottomright;


        }
        else if (holemask == "fte_hole_skill")
        {
            ttoplable = skilltopleft;
            bbottomlable = skillbottomright;


        }
        else if (holemask == "fte_hole_combo_detail")
        {
            ttoplable = combodetailtopleft;
            bbottomlable = combodetailbottomright;


        }


        Vector3 topLeft = MainContainer._instance.mCamera.WorldToScreenPoint(ttoplable.position);
        Vector3 bottomRight = MainContainer._instance.mCamera.WorldToScreenPoint(bbottomlable.position);
        int _x_zero = (int)topLeft.x;
        int _y_zero = (int)topLeft.y;

        int _width_height_x = (int)(bottomRight.x - topLeft.x);
        int _width_height_y = (int)(topLeft.y - bottomRight.y);



        return new Vector4(_x_zero, _y_zero, _width_height_x, _width_height_y);

	} // used for hole mask


    /// <summary>
    /// Only "fte_skill_combo1" resolves, to the first combo icon's root. Any other name returns
    /// null, and the mediator then sends nothing.
    /// </summary>
    public GameObject pingFTEObjext(string pingStr)
    {
        if (pingStr == "fte_skill_combo1")
        {
            return comboList[0].transform.parent.gameObject;

        }

        return null;

    } // used for ping object 


    /// <summary>
    /// Started by name so ShowComboDetail can cancel it with StopCoroutine. After 0.3 s it asks the
    /// mediator to run the card stats tutorial if the story stage is done, stage 6 is not, and the
    /// card has combos. In that case cancelAble is set through the 400 timeout; otherwise it is set
    /// at once.
    /// </summary>
    private IEnumerator Card_Stats_FTE()
    {
		yield return new WaitForSeconds(0.3f);

        if (FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage) && !FTEProxy.IsStageComplete(6) && (comboCount != 0) && eventHandler != null)
        {
            eventHandler("card_stats_fte", null);

			FPSDisplay.SetTimeout(400, delegate() {
				cancelAble = true;
			});

        } else {
			cancelAble = true;
		}
    }





    /// <summary>
    /// With data null, OnCardClick ignores clicks until SetContent runs again.
    /// </summary>
    public void ResetData()
    {
        data = null;
    }



	// FTE method end






}
