/*
 * Shows and closes the login reward screen. Reward notifications push the module and fill
 * LoginRewardView. The view's close action comes here because the constructor makes this mediator
 * its action handler; it releases a pooled asset, pops the module and asks for an interstitial ad.
 */
using UnityEngine;
using System.Collections;
using PrivetorLab.Core;
using PrivetorLab.ADS;

public class LoginRewardMediator : GameModuleMediator
{
	new public const string NAME = "LoginRewardMediator";

	private LoginRewardView loginRewardView;

	public LoginRewardMediator(LoginRewardView view)
		: base(NAME, view)
	{
		view.actionHandler = this;
		loginRewardView = view;
	}

	public override string GetModuleName ()
	{
		return "module_login_reward";
	}
	
	public override System.Collections.Generic.IList<string> ListNotificationInterests()
	{
		System.Collections.Generic.IList<string> notiList = base.ListNotificationInterests();
		notiList.Add("login_reward_loaded");
		notiList.Add("show_login_rewards");
		notiList.Add("manul_show_login_reward");

		return notiList;
	}
	
	public override void HandleNotification (PureMVC.Interfaces.INotification notification)
	{
		base.HandleNotification (notification);
		object body = notification.Body;
		switch (notification.Name) 
		{
		case "show_login_rewards":
			RewardInterVO rewardInfo = notification.Body as RewardInterVO;
			// if have reward and today not got yet
			if(rewardInfo != null && rewardInfo.todayGot != 0)
			{
				// display screen
				Push(false, true);
				loginRewardView.SetContent(rewardInfo);
			}
			break;

		case "manul_show_login_reward":
			NewLoginRewardVO reply = notification.Body as NewLoginRewardVO;

			// Unlike show_login_rewards, this push has no condition, and the body must be a
			// NewLoginRewardVO.
			Push(false, true);
			loginRewardView.SetContent(reply.newLoginReward);

			break;

		}

	}
	
	public override void OnModuleSwitchedIn ()
	{
		loginRewardView.ShowView(true);
	}
	
	public override void OnModuleSwitchedOut ()
	{
		base.OnModuleSwitchedOut();

		loginRewardView.ShowView(false);
	}
	
	public override void handleAction (string action, object data, object sender)
	{
		switch(action)
		{
		case LoginRewardView.AC_CLOSE:
			AssetPool.Instance.Release(AssetPoolId.CARD_126);
			Pop(true);

			// The trigger type notification goes out before the ad request notification.
			SendNotification("notification_interstitial_ads_type", INTERSTITIALADS_TRIGGERTYPE.First_Load);
			SendNotification("notification_get_interstitial_ads");
			break;
		}
	}
}
