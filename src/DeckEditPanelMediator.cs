/*
 * Shows the deck editor as a module and routes notifications to its view. showDeckEditor pushes
 * the screen with the squad index taken from the body. The side-menu notifications map to sorting,
 * going back and switching squads. FTE pings are answered with the picker items they name. When
 * the view raises editEndHandler, subscribed in OnRegister, the mediator pops the screen and sends
 * deckEdirOver.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using System;
using UnityEngine;

public class DeckEditPanelMediator : ModuleMediator {

	public const string NAME = "DeckEditPanelMediator";
	public DeckEditPanelMediator(DeckEditPanelView view):base(NAME, view){
		
	}

	public override void OnRegister ()
	{
		base.OnRegister ();
		innerView.editEndHandler += OnEditEnd;
	}

    public override string GetModuleName()
    {
        return "module_deck_editor";
    }
    public override void OnModuleSwitchedIn()
    {
        // Grays the switch side button when maxSquadIndex is 0, meaning only squad 0 is unlocked,
        // and releases the CARD_640 asset pool on entry.
        SendNotification("set_side_bar_gray", new SideButtonGrayVO("switchIcon",(DeckProxy.maxSquadIndex == 0 ) ));
        AssetPool.Instance.Release(AssetPoolId.CARD_640);
    }

    public override void OnModuleSwitchedOut()
    {
    }

	public override IList<string> ListNotificationInterests ()
	{
		IList<string> list = base.ListNotificationInterests ();
		list.Add("showDeckEditor");
		list.Add("fte_ping_drag_object");
		list.Add( "menu_option_deck_editor_sort" );
		list.Add( "menu_option_deck_editor_back" );
		list.Add( "menu_option_deck_editor_switch" );
		return list;
	}

	public override void HandleNotification (global::PureMVC.Interfaces.INotification notification)
	{
		base.HandleNotification (notification);
		switch(notification.Name){
            //开始弹出编辑界面
		case "showDeckEditor":
			Push( false, true );
                
			// The body must be a boxed int squad index; the cast throws otherwise.
			innerView.SetEditor( (int) notification.Body );
			innerView.GetOut();
            //队伍编辑界面弹出
			SendNotification( "fte_command_msg", "fte_command_deck_edit");
			break;
		case "fte_ping_drag_object":
			string objName = notification.Body as string;
			string hintHead = "fte_hint_card_picker_";
			// Only bodies starting with the picker prefix are handled, and the rest is
			// comma-separated item numbers. fte_hint_card_picker_0,3 pings items 0 and 3 and sends
			// two pong notifications. int.Parse throws on a non-number.
			if(objName.IndexOf(hintHead) == 0){
				string nameStr = objName.Substring(hintHead.Length);
				string[] nameArr = nameStr.Split(new char[]{','});
				foreach(string numStr in nameArr){
					int itemIndex = int.Parse(numStr);
					GameObject targetObj = innerView.picker.PingItem( itemIndex );
					SendNotification( "fte_pong_hint_object_drag", targetObj );
				}
			}

            break;
		case "menu_option_deck_editor_sort":
                //添加排序功能
			innerView.picker.sortSelector.Toggle();
			break;
		case "menu_option_deck_editor_back":
            //添加返回功能
			MainContainer.MoveDownSidebar( null );
			innerView.OnClickGoBack();
			
			break;
			
		case "menu_option_deck_editor_switch":
                //添加切换队伍功能
			innerView.SwitchSquad();
			break;
		}
	}

	/// <summary>
	/// Subscribed in OnRegister; pops the editor and tells listeners that editing has finished.
	/// </summary>
	public void OnEditEnd(object sender, SimpleEventArgs args){
		Pop( true );
		SendNotification("deckEdirOver");
	}

	public DeckEditPanelView innerView{
		get{
			return ViewComponent as DeckEditPanelView;
		}
	}

}
