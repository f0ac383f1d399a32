/*
 * Handles a successful sign-in. Players who have not finished the story stage go to faction
 * selection or the story board, and all other players get the FTE-complete notification. The inbox
 * and the item manifest then load in every case.
 */
using MiniJSON;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class SignInOkCommand : SimpleCommand
{
	public SignInOkCommand()
	{
	}

	public override void Execute(INotification notification)
	{
		// The body must be a UserVO with playerInfo set, because later steps read its fields.
		UserVO body = notification.Body as UserVO;
		if (!FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage))
		{
			PlayerPrefsProxy playerPrefsProxy = ApplicationFacade.Instance.RetrieveProxy("PlayerPrefsProxy") as PlayerPrefsProxy;
			// A non-zero FTEStatus goes to faction selection. A zero status starts the story board
			// at 0 and saves the player name.
			if (playerPrefsProxy.FTEStatus != 0)
			{
				base.SendNotification("module_faction");
			}
			else
			{
				base.SendNotification("module_story_board", 0);
				FTEProxy.playerName = body.playerInfo.name;
			}
		}
		else
		{
			SendNotification("fte_complete_fte", false);
		}
		InboxProxy inboxProxy = Facade.RetrieveProxy("InboxProxy") as InboxProxy;
		inboxProxy.Init();
		ItemProxy itemProxy = Facade.RetrieveProxy("ItemProxy") as ItemProxy;
		// worldId is sent as its string form.
		itemProxy.GetItemsManifest(body.playerInfo.uid, body.playerInfo.worldId.ToString());
	}
}
