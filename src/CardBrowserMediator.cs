/*
 * Mediator that connects the card browser view to the rest of the app through notifications. Each
 * show notification records its entry route in menuMode, pushes the browser module and calls
 * SetContent, animated only for the plain "showCardBrowser". SwitchMenu uses menuMode to pick
 * which side toolbar groups to show. View callbacks arrive in OnEvent and OnCardClick and are
 * turned into notifications or proxy calls. Locking is a round trip: "module_card_lock" asks
 * CardProxy to toggle, and "toogleCardLockOk" writes the new state back and refreshes the view.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class CardBrowserMediator : ModuleMediator
{
    public const string NAME = "CardBrowserMediator";

    /// <summary>
    /// Entry route: 0 plain, 1 gacha, 2 combo or daily quest, 4 card reward.
    /// </summary>
    private int menuMode = 0;
    /// <summary>
    /// Installs OnEvent as the view's single callback and subscribes to card clicks.
    /// </summary>
    public CardBrowserMediator(CardBrowser view)
        : base(CardBrowserMediator.NAME, view)
    {
        view.cardClickHandler += OnCardClick;
        view.eventHandler = OnEvent;
    }

	/// <summary>
	/// Static switch read by both classes. When it is true and the story stage is done, the side
	/// toolbar takes over from tap-to-close.
	/// </summary>
	public static bool canToogleLockCard = true;

    public override void OnRegister()
    {
        base.OnRegister();
        // The combo card subscription is made at registration rather than in the constructor.
        this.innerView.comboCardClickHandler += OnComboCardClick;
    }

    public override string GetModuleName()
    {
        return "module_card_browser";
    }


    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = base.ListNotificationInterests();
        list.Add("showCardBrowser");
        list.Add("card_browser_back");
        list.Add("module_card_lock");
        list.Add("sideBarHidden");
        list.Add("menu_option_merge_with_hero");
        list.Add("showCardBrowserfromGacha");
        list.Add("showCardBrowserfromCombo");
        list.Add("getCardDetailOk");
        list.Add("toogleCardLockOk");
		list.Add("showCardBrowserFromCardReward");

        list.Add("fte_ping_hint_object_click_finish");
        list.Add("fte_ping_hole_mask_object");
        list.Add("fte_ping_hint_object");
        list.Add("showCardBrowserFromDailyQuest");
        return list;
    }


    /// <summary>
    /// Shows the side toolbar under the same condition that makes the view shift and shrink in
    /// OnEnable. Otherwise the side bar is hidden.
    /// </summary>
    public override void OnModuleSwitchedIn()
    {
        MainContainer.SetBackground("Bg/bg_deck");
        if (CardBrowserMediator.canToogleLockCard && FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage))
        {
            SendNotification("showSideToolBar", "card_browser");
            SwitchMenu();
        }
        else
        {
            MainContainer.HideSideBar();
        }
    }

    public override void OnModuleSwitchedOut()
    {
    }
    /// <summary>
    /// In FTE server mode, only the "fte" group is shown. Otherwise "normal" is shown, and "gacha"
    /// is shown only for menuMode 1. Modes 0, 2 and 4 hide it, and any other value leaves it as it
    /// was.
    /// </summary>
    private void SwitchMenu()
    {
        if (DServerConnection.enableFTEServer)
        {
            SendNotification("showSideToolBarByTag", "fte");
            SendNotification("hideSideToolBarByTag", "normal");
            SendNotification("hideSideToolBarByTag", "gacha");
        }
        else
        {
            SendNotification("showSideToolBarByTag", "normal");
            SendNotification("hideSideToolBarByTag", "fte");

            switch (menuMode)
            {
                case 0:
                case 2:
				case 4:
                    SendNotification("hideSideToolBarByTag", "gacha");
                    break;
                case 1:

                    SendNotification("showSideToolBarByTag", "gacha");
                    break;
                default:

                    break;
            }
        }
    }

    public override void HandleNotification(INotification notification)
    {
        base.HandleNotification(notification);

        switch (notification.Name)
        {
            // Ignored during a fly-in or while showing is blocked. If the browser is already on
            // top of the module stack, it is popped first so it is not stacked twice.
            case "showCardBrowser":
                if (CardBrowser.IsInAnimation)
                {
                    break;
                }
                if (CardBrowser.bCouldNotBeShown == true)
                {
                    break;
                }
                var deck = notification.Body as DeckItemVO;
                menuMode = 0;
	        	ModuleStackProxy stackProxy = ApplicationFacade.Instance.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
	             string module = stackProxy.PeekModule();
	             if (module == "module_card_browser")
	             {
	                 Pop(true);
	             }
	             Push(true,false);
                
                innerView.SetContent(deck,true);

                break;

            // Unlike the plain route, this route does not check IsInAnimation and shows the card
            // without a fly-in.
            case "showCardBrowserfromGacha":
                if (CardBrowser.bCouldNotBeShown == true)
                {
                    break;
                }
                var deck1 = notification.Body as DeckItemVO;
                menuMode = 1;
	        	ModuleStackProxy stackProxy1 = ApplicationFacade.Instance.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
	             string module1 = stackProxy1.PeekModule();
	             if (module1 == "module_card_browser")
	             {
	                 Pop(true);
	             }
                Push(false,true);
                innerView.SetContent(deck1,false);

                break;
            // Pushes without popping. The "comboCard" event pops the current browser before
            // sending this.
            case "showCardBrowserfromCombo":
                if (CardBrowser.IsInAnimation)
                {
                    return;
                }
                var deck2 = notification.Body as DeckItemVO;
                menuMode = 2;
                Push(false,true);
                innerView.SetContent(deck2,false);

                break;

	        case "showCardBrowserFromCardReward":
		        if (CardBrowser.bCouldNotBeShown == true)
		        {
			        break;
		        }
		        
		        // The body is a card id as a string. int.Parse throws if it is not numeric, and
		        // the card is read from static game data.
		        var id = notification.Body as string;
		        int cid = int.Parse(id);
		        DeckItemVO vo = GDSProxy.Instance.gds_GetDeckItemVO (cid);
		        menuMode = 4;
		        Push(false,true);
		        innerView.SetContent(vo,false);
		        
		        break;

            case "showCardBrowserFromDailyQuest":
                if (CardBrowser.IsInAnimation)
                {
                    break;
                }
                if (CardBrowser.bCouldNotBeShown == true)
                {
                    break;
                }
                var dailyQVo = notification.Body as DeckItemVO;
                menuMode = 2;
                Push(false,true);
                innerView.SetContent(dailyQVo,false);
                break;

            // Clears the view's data after popping, so later card clicks are ignored until new
            // content arrives.
            case "card_browser_back":
                MainContainer.HideSideBar();
                Pop(true);

                
                GachaProxy gp = ApplicationFacade.Instance.RetrieveProxy("GachaProxy") as GachaProxy;
                gp.isSingleGacha = false;


                //hide fte hollow background
                SendNotification("fte_command_msg", "fte_command_card_browser_close");        
                // fte , finish stage 0
                SendNotification("fte_command_msg", "fte_command_finish_stage0");        
                innerView.ResetData();

                break;

            case "module_card_lock":
                // Only owned cards (gid above zero) can be toggled. The reply arrives as
                // "toogleCardLockOk".
                if (innerView.data != null && innerView.data.gid>0)
                {
                    int gid = innerView.data.gid;
                    CardProxy proxy = Facade.RetrieveProxy("CardProxy") as CardProxy;
                    proxy.ToogleCardLock(gid);
                }

                break;
            case "toogleCardLockOk":
                CardLocklVO vo1 = notification.Body as CardLocklVO;
                // Dropped if the reply has no card, or if the browser has since been cleared or
                // shows a card that is not owned.
                if (vo1.lockcard != null && innerView.data!=null && innerView.data.gid>0)
                {
                    innerView.data.lock_state = vo1.lockcard.lock_state;
                    innerView.RefreshLockButton();
                }
                break;

            case "sideBarHidden":
                innerView.CloseSelf();
                break;

            case "menu_option_merge_with_hero":
                if (innerView.data != null)
                {
                    SendNotification("enhanceCardPrepare",innerView.data);
                    MergeProxy mergeProxy = (MergeProxy)base.Facade.RetrieveProxy("MergeProxy");
                    mergeProxy.GetEnhanceCards();
                }
                break;

            // Reply to the GetCardDetail call in OnComboCardClick. It updates the open browser in
            // place without pushing.
            case "getCardDetailOk":	
		        if (CardBrowser.bCouldNotBeShown == true)
		        {
			        break;
		        }
                CardDetailVO detailVO = (CardDetailVO)notification.Body;
                innerView.SetContent(detailVO.detail,false);
                break;
            case "fte_ping_hint_object_click_finish":
                string click_FTE_Msg = (string)notification.Body ;
                if(click_FTE_Msg == "fte_click_finish_card_browser")
                {

                    SendNotification("fte_pong_no_hint_object_click",innerView.gameObject);

                }
                else if(click_FTE_Msg == "fte_click_finish_step3")
                {

                    SendNotification("fte_pong_hint_object_click_finish",innerView.comboList[0].gameObject);
                }


                break;

            case "fte_ping_hole_mask_object":


                
                string pingStr = (string)notification.Body;
                // Replies with the region as (x, y, width, height) screen pixels.
                Vector4 v = innerView.FTEDetailRegion(pingStr);

                SendNotification("fte_pong_hole_mask_object",v);



                break;


            case "fte_ping_hint_object":

                

                // Ignored while the view component is disabled.
                if (!innerView.enabled)
                {
                    return;
                }

                GameObject obj = innerView.pingFTEObjext((string)notification.Body);

               
                
                if (obj != null)
                {
                    SendNotification("fte_pong_hint_no_change_pos",obj);
                }
                

                break;
            
        }
    }

    /// <summary>
    /// Hides the base property and exposes the view as CardBrowser.
    /// </summary>
    public new CardBrowser innerView
    {
        get
        {
            return ViewComponent as CardBrowser;
        }
    }

    public void OnCardClick(DeckItemVO card)
    {
        SendNotification("module_card_detail",card);
    }

    public void OnComboCardClick(object sender, SimpleEventArgs args)
    {
        // The card id is unboxed as an int. The detail reply comes back as "getCardDetailOk".
        int cardId = (int)args.data;
        CardProxy proxy = Facade.RetrieveProxy("CardProxy") as CardProxy;
        proxy.GetCardDetail(cardId);
    }


    #region IEventCallback implementation

    public void OnEvent(string e, object data)
    {
        switch (e)
        {
            case "animEnd":
                ModuleStackProxy stackProxy = ApplicationFacade.Instance.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
                // Once the card has flown in, the screen it flew from is hidden beneath it.
                stackProxy.ShowModule(false, 1);
                break;
            case "comboCard":
                // If the browser is active, it is popped and cleared. "showCardBrowserfromCombo"
                // then pushes it again with the tapped combo card.
                if (this.isActive)
                {
                    Pop(false);
                    innerView.ResetData();
                }


                var deck = data as DeckItemVO;


                SendNotification("showCardBrowserfromCombo", deck);
                break;
            case "card_stats_fte":

                // Ignored unless the module is active, so a late coroutine cannot start the
                // tutorial after the browser has left.
                if (!this.isActive)
                {
                    return;
                }

                bool bfte = FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage);

                if (bfte)
                {
                    SendNotification("fte_command_msg", "fte_command_card_stats");        

                }

                break;
            default:
                break;
        }
    }


    #endregion
}
