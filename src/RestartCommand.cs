/*
 * Resets client state for a restart. It hides the side bar, the AP/BP display and chat, calls
 * GDSProxy.onDestroy, and resets several static flags. It closes and clears the chat proxy when
 * one is registered, and finally clears the module stack.
 */
using MiniJSON;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class RestartCommand : SimpleCommand
{
	public RestartCommand()
	{
	}

	public override void Execute(INotification notification)
	{
		MainContainer.HideSideBar(true, null);
		MainContainer.ActiveApBp(false);
		base.SendNotification("show_chat", false);
		GDSProxy.onDestroy();
		SoundHelper.lastBG = null;
		GameTrackCommand.optionalUpgraded = false;
		ApplicationVO.chatInfo = null;
		KBChatProxy kBChatProxy = Facade.RetrieveProxy("kbChatProxy") as KBChatProxy;
		// RetrieveProxy can return null here, and the chat teardown is then skipped.
		if (kBChatProxy != null)
		{
			kBChatProxy.closeConnect();
			kBChatProxy.ClearCache();
		}
		EventCenterProxy.showEventList = true;
		DataStr.bUpdateKeyList = false;
		// The module stack is cleared only after all the other state has been reset.
		base.SendNotification("clearModuleStack");
		HDebug.Log("RestartCommand is executed\n");
	}
}
