/*
 * Routes nine side tool bar notifications to the ToolBarPanelView it mediates: each case casts the
 * body to the type that notification carries and calls one view method. The view keeps all bar
 * state. MenuProxy is looked up only on showSideToolBar, so it must be registered before that name
 * is sent.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// The side tool bar's mediator: "showSideToolBar" shows the menu that MenuProxy loads for the
/// name; the other side bar notifications hide the bar or change the buttons of a tag.
/// </summary>
public class ToolBarPanelMediator : Mediator
{
	public new const string NAME = "ToolBarPanelMediator";

	public ToolBarPanelMediator(ToolBarPanelView view)
		: base(NAME, view)
	{
	}

	public ToolBarPanelView toolBarView
	{
		// Gives null if the view component is not a ToolBarPanelView.
		get { return ViewComponent as ToolBarPanelView; }
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string> { "showSideToolBar", "hideSideToolBar", "set_side_bar_gray", "enable_side_bar",
			"update_side_tool_bar_sprite", "set_side_bar_tip", "hideSideToolBarTip", "showSideToolBarByTag", "hideSideToolBarByTag" };
	}

	public override void HandleNotification(INotification notification)
	{
		object body = notification.Body;
		switch (notification.Name)
		{
			case "showSideToolBar":
				MenuProxy menuProxy = Facade.RetrieveProxy(MenuProxy.NAME) as MenuProxy;
				// The body is the menu name as a string; the same name goes to MenuProxy.GetMenu
				// and to Show.
				toolBarView.Show(body as string, menuProxy.GetMenu(body as string));
				break;
			case "hideSideToolBar":
				HideSideBarParam param = body as HideSideBarParam;
				// A missing or other body hides at once with no callback; a HideSideBarParam
				// supplies both through bNow and cb.
				toolBarView.Hide(param == null || param.bNow, param == null ? null : param.cb);
				break;
			case "set_side_bar_gray":
				// These cases need a body of the named VO type: the as-cast gives null for
				// anything else, and reading its fields then throws a NullReferenceException.
				SideButtonGrayVO gray = body as SideButtonGrayVO;
				toolBarView.SetGray(gray.tag, gray.isGray);
				break;
			case "enable_side_bar":
				SideButtonActionVO action = body as SideButtonActionVO;
				toolBarView.SetEnabled(action.tag, action.enable);
				break;
			case "update_side_tool_bar_sprite":
				toolBarView.SetSprite(body as SideButtonDataVO);
				break;
			case "set_side_bar_tip":
				SideButtonTipVO tip = body as SideButtonTipVO;
				toolBarView.SetTip(tip.tag, tip.points, true);
				break;
			case "hideSideToolBarTip":
				// Clears the tip: no tag, zero points and the show flag false.
				toolBarView.SetTip(null, 0, false);
				break;
			case "showSideToolBarByTag":
			case "hideSideToolBarByTag":
				// Both names share one call; the flag is true only for showSideToolBarByTag.
				toolBarView.ShowByTag(body as string, notification.Name == "showSideToolBarByTag");
				break;
		}
	}
}
