/*
 * Drives the card enhancement result screen as a PureMVC module mediator around a
 * CardMergeResultView. When "enhanceCardReply" arrives, it pushes the module, hands the reply to
 * the view and asks for the upgrade animation. Leaving happens either on
 * "menu_option_enhance_result_back" or on the view's click event, both ending in Pop(true).
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections;

public class CardMergeResultMediator : ModuleMediator
{
	public const string NAME = "CardMergeResultMediator";

	/// <summary>
	/// This class only reads this value, as the middle entry of the animation array, so it stays
	/// null unless something else assigns it.
	/// </summary>
	public static DeckItemVO animCard = null;


	private static Dictionary<string, int> pk = null;

	public CardMergeResultMediator(CardMergeResultView view)
		: base(NAME, view)
	{
		view.clickHandler += onClose;
	}

	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override IList<string> ListNotificationInterests()
	{
		// Starting from the base list keeps the notifications the base mediator handles.
		IList<string> lst = base.ListNotificationInterests();
		lst.Add("enhanceCardReply");
		lst.Add("menu_option_enhance_result_back");

		return lst;
	}

	public override string GetModuleName()
	{
		return "module_card_merge_result";
	}

	public override void OnModuleSwitchedIn()
	{
		MainContainer.SetBackground("Bg/bg_deck");

		// Exactly one of the "fte" and "normal" side toolbars is shown, picked by whether the FTE
		// server is enabled.
		if (DServerConnection.enableFTEServer)
		{
			SendNotification("showSideToolBarByTag", "fte");
			SendNotification("hideSideToolBarByTag", "normal");
		}
		else
		{
			SendNotification("showSideToolBarByTag", "normal");
			SendNotification("hideSideToolBarByTag", "fte");
		}
	}

	public override void OnModuleSwitchedOut()
	{

	}

	public override void HandleNotification(INotification notification)
	{
		base.HandleNotification(notification);

		switch (notification.Name)
		{
			case "enhanceCardReply":
				{
					EnhanceResultVO result = notification.Body as EnhanceResultVO;

					//show info
					Push(false, true);
					innerView.SetContent(result);

					// The order old, animated, new is the order in which
					// "module_upgrade_card_anim" receives the cards.
					DeckItemVO[] cards = { result.oldCard, animCard, result.newCard };

					//play animation
					SendNotification("module_upgrade_card_anim", cards);

					break;
				}

			case "menu_option_enhance_result_back":
				Pop(true);
				break;
		}
	}

	public CardMergeResultView innerView { get { return ViewComponent as CardMergeResultView; } }

	public void onClose(System.Object target, EventArgs args)
	{
		Pop(true);
	}
}
