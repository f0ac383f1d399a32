/*
 * Styles one squad tab in the deck editor and reports clicks on it. show derives the tab's look
 * from two facts. If the index is the editor's current squad, the tab gets the checked sprite and
 * larger scale. An index at or below DeckProxy.maxSquadIndex is unlocked; above it the tab is
 * locked and its collider turned off. OnClick restyles every sprite in otherSprite by the same
 * rules by position, then raises ClickHandler with its index and sends an FTE command message.
 */
using UnityEngine;
using System;

public class DeckCheckBox : MonoBehaviour {

    public UISprite backgroundSprite;
    public UISprite lockedSprite;
    public UILabel indexLabel;
    public int index;
    public NewDeckEditPanelView view;

    public UISprite[] otherSprite;

    string normalSpriteName = "button_nest_yellow";
    string checkedSpriteName = "guild_tab_pressed";
    string pressedSpriteName = "button_nest_down";
    string disabledSpriteName = "button_nest_disabled";

	/// <summary>
	/// The checked tab is drawn larger, 120 by 66 against 108 by 56.
	/// </summary>
	Vector3 normalScale = new Vector3( 108, 56, 1 );
	Vector3 checkedScale = new Vector3( 120, 66, 1 );

    public event EventHandler<SimpleEventArgs> ClickHandler;

    void OnPress(bool pressed)
    {
        // Pressing shows the pressed sprite at normal size; releasing recomputes the resting look
        // through show.
        if (pressed)
        {
            backgroundSprite.spriteName = pressedSpriteName;
			backgroundSprite.transform.localScale = normalScale;
			
        }
        else
        {
            show();
        }
    }

    public void show()
    {

        if (index == view.editor.GetSquadIndex()) //当前选中状态
        {
            backgroundSprite.spriteName = checkedSpriteName;
			backgroundSprite.transform.localScale = checkedScale;
        }
        else  //非选中状态
        {
            if (index <= DeckProxy.maxSquadIndex) //已开通
            {
                backgroundSprite.spriteName = normalSpriteName;
            }
            else  //未开通
            {
                backgroundSprite.spriteName = disabledSpriteName;
            }

			backgroundSprite.transform.localScale = normalScale;
        }


        //未开通开关状态不同
        if (index > DeckProxy.maxSquadIndex) //开关未开通
        {
            collider.enabled = false;
            lockedSprite.enabled = true;
            indexLabel.enabled = false;
        }
        else
        {
            collider.enabled = true;
            lockedSprite.enabled = false;
            indexLabel.enabled = true;
        }

    }

    void OnClick()
    {
        
        // Position i in otherSprite is compared with this tab's index, so the array has to list
        // tabs in squad order. Clicking index 1 checks otherSprite[1] and sets the rest to normal
        // or disabled.
        for (int i = 0; i < otherSprite.Length; i++)
        {
            if (i == index)
            {
                otherSprite[i].spriteName = checkedSpriteName;
				otherSprite[i].transform.localScale = checkedScale;
            }
            else
            {
                if (i <= DeckProxy.maxSquadIndex)
                {
                    otherSprite[i].spriteName = normalSpriteName;
                }
                else
                {
                    otherSprite[i].spriteName = disabledSpriteName;
                }

				otherSprite[i].transform.localScale = normalScale;
            }

        }
        //sender
        this.ClickHandler(this.gameObject, new SimpleEventArgs(this.index));
        // Sends the FTE command message after the click has been reported.
        ApplicationFacade.Instance.SendNotification("fte_command_msg", "fte_command_deck_edit_vault");
    }

}
