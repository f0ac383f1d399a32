/*
 * Shows a rate-this-app dialog at most once per freeze period stored in PlayerPrefs. The mediator
 * reacts to "module_app_irater" once the story stage is complete. If the saved freeze time has
 * passed, it shows the AppIRater view and pushes the freeze forward by 3 or 5 days. The view's
 * buttons report back through handleAction, which hides the dialog, extends the freeze to 30 days
 * after rating or declining, and logs the choice. OnRegister must run before any button is
 * pressed, because it sets the view's actionHandler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using PrivetorLab.ADS;


public class AppIRaterConstants
{
    public const string AC_RATE_NOW = "ac_rate_now";//点击rate now
    public const string AC_REMIND_LATERE = "ac_remind_later";//点击remind later
    public const string AC_THANKS = "ac_thanks";//点击no，谢谢		
}


public class AppIRater : MonoBehaviour
{
    public PrivetorLab.Core.IActionHandler actionHandler;

    /// <summary>
    /// The screen mask follows the dialog's active state, since ShowDialog toggles the GameObject.
    /// </summary>
    void OnEnable()
    {
        MainContainer.ShowScreenMask(true);
    }

    void OnDisable()
    {
        MainContainer.ShowScreenMask(false);
    }

    public void OnRateNow()
    {
        KADS.OpenAppRating(false);
        actionHandler.handleAction(AppIRaterConstants.AC_RATE_NOW, null, this);
    }

    public void OnRemindLater()
    {
        actionHandler.handleAction(AppIRaterConstants.AC_REMIND_LATERE, null, this);
    }

    public void OnNoThanks()
    {
        actionHandler.handleAction(AppIRaterConstants.AC_THANKS, null, this);
    }

    public void ShowDialog(bool bShow = true)
    {
        gameObject.SetActive(bShow);
    }
}

public class AppIRaterMediator : Mediator, PrivetorLab.Core.IActionHandler
{
    public new const string NAME = "AppIRaterMediator";

    public AppIRater innerView;

    public AppIRaterMediator(AppIRater view)
        : base(NAME, view)
    {
        innerView = view;
    }

    public override void OnRegister()
    {
        base.OnRegister();
        innerView.actionHandler = this;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> retVal = base.ListNotificationInterests();
        retVal.Add("module_app_irater");
        return retVal;
    }

    public override void HandleNotification(INotification notification)
    {
        base.HandleNotification(notification);
        object body = notification.Body;
        switch (notification.Name)
        {
            case "module_app_irater":
                if (FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage))
                {
                    _openAppIRaterDlg();
                }
                break;
        }
    }

    /// <summary>
    /// 打开评分对话框
    /// </summary>
    private void _openAppIRaterDlg()
    {
        int dialogFreezeTime = PlayerPrefs.GetInt(IRATER_FREEZE_TIME, 0);  //点击了rate or nothanks
        // DateTime.Now is local time, so this counts local wall-clock seconds; the saved freeze
        // uses the same scale.
        TimeSpan ts = DateTime.Now.Subtract(new DateTime(1970, 1, 1)); //获取当前时间距1970年的秒数
        // Set even when the dialog stays hidden; handleAction bases the 30-day freeze on it.
        mOpenTime = (int)ts.TotalSeconds;

        if (ts.TotalSeconds >= dialogFreezeTime) //超时了
        {
            // Players with lifeTimeSpent above 0 wait 3 days between prompts, others 5; opened at
            // T, the next prompt is allowed from T + 259200 or T + 432000.
            int nInterval = PlayerInfoProxy.Instance().data.lifeTimeSpent > 0 ? (DAY_SECONDS * 3) : (DAY_SECONDS * 5);
            PlayerPrefs.SetInt(IRATER_FREEZE_TIME, mOpenTime + nInterval);
            innerView.ShowDialog(true);

            //记录数据
            applicationProxy.SendCommonBILog("appirater_open");
        }
    }

    public void handleAction(string action, object data, object sender)
    {
        //关闭操作界面
        innerView.ShowDialog(false);

        switch (action)
        {
            case AppIRaterConstants.AC_RATE_NOW:
            case AppIRaterConstants.AC_THANKS:
                // Opened at T, this gives T + 2592000. Remind later leaves the 3- or 5-day freeze
                // written when the dialog opened.
                PlayerPrefs.SetInt(IRATER_FREEZE_TIME, mOpenTime + DAY_SECONDS * 30); //月锁定
                break;
        }

        Dictionary<string, string> userInfo = new Dictionary<string, string>();
        userInfo.Add("selection", action);
        applicationProxy.SendCommonBILog("appirater_select", userInfo);
    }

    private int mOpenTime;

    //保存免打扰周期的Key
    private const string IRATER_FREEZE_TIME = "irater_freeze_time";
    private const int DAY_SECONDS = 24 * 3600; //一天的秒数

    private ApplicationProxy applicationProxy
    {
        get { return Facade.RetrieveProxy("ApplicationProxy") as ApplicationProxy; }
    }
}
