/*
 * Drives the daily-quest screen from PureMVC notifications and from the view's button actions. Two
 * flags gate the screen: needShow is set when the module is asked for, and canShow arrives in the
 * show-stat notification. Quest info is requested from the proxy only when both are true outside
 * an FTE stage. The info reply is stored in dailyQuestVO, drawn, pushed on screen and given a
 * selected tab. Claim and refresh replies then patch single missions inside that stored object.
 * The view reports clicks through handleAction, which turns them into proxy requests, confirmation
 * dialogs or module switches.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using PrivetorLab.Core;
using PrivetorUtilities;

public class DailyQuestMediator : GameModuleMediator
{
    public const string NAME = "DailyQuestMediator";
    private DailyQuestView dailyQuestView;
    private DailyQuestVO dailyQuestVO;
    /// <summary>
    /// Looked up from the facade on every access rather than cached in a field.
    /// </summary>
    private DailyQuestProxy dailyQuestProxy { get { return Facade.RetrieveProxy(DailyQuestProxy.NAME) as DailyQuestProxy; } }
    /// <summary>
    /// needShow marks that the screen was asked for, and canShow comes from the show-stat
    /// notification body; quest info is requested only when both are true.
    /// </summary>
    private bool needShow = false;
    private bool canShow = false;

    public DailyQuestMediator(DailyQuestView view) : base(NAME, view)
    {
        dailyQuestView = view;
        // Makes the mediator the view's action handler, so the view's button actions arrive in
        // handleAction.
        view.actionHandler = this;
    }

    public override string GetModuleName()
    {
        return "module_daily_quest";
    }
    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnModuleSwitchedIn()
    {
        // Until an info reply has been stored there is nothing to draw, so the whole switch-in is
        // skipped, including the base call and the screen mask.
        if (dailyQuestVO == null)
        {
            return;
        }
        base.OnModuleSwitchedIn();
        // Dims the background while the screen is up; the matching call on switch-out hides the
        // mask again.
        MainContainer.ShowScreenMask( true, false, false, null, null, 0.6f );
    }

    public override void OnModuleSwitchedOut()
    {
        base.OnModuleSwitchedOut();
        MainContainer.ShowScreenMask( false, false, false, null, null, 0.6f );
    }

    #region notification

    public override IList<string> ListNotificationInterests()
    {
        IList<string> notificationInterests = base.ListNotificationInterests();

        notificationInterests.Add("module_daily_quest");
        notificationInterests.Add("notification_daily_quest_info");
        notificationInterests.Add("notification_daily_quest_claim_reply");
        notificationInterests.Add("notification_daily_quest_refresh_reply");
        notificationInterests.Add("notification_daily_quest_show_stat");
		notificationInterests.Add("notification_daily_quest_need_show");

        return notificationInterests;
    }

    public override void HandleNotification(INotification notification)
    {
        base.HandleNotification(notification);
        switch (notification.Name)
        {
            case "module_daily_quest":
            // needShow was just set, so the request depends only on canShow and on not being in an
            // FTE stage; if canShow is still false, a later show-stat notification sends the
            // request instead.
            needShow = true;
            if (!FTEProxy.IsInFTEStage() && canShow && needShow)
            {
                dailyQuestProxy.GetDailyQuestInfo();
            }
            break;
            case "notification_daily_quest_show_stat":
            // The body must be a boxed bool; the unboxing cast throws on any other type.
            canShow = (bool)notification.Body;
            if (!FTEProxy.IsInFTEStage() && canShow && needShow)
            {
                dailyQuestProxy.GetDailyQuestInfo();
            }
            break;
			case "notification_daily_quest_need_show":
			// Only records the request; nothing is fetched until a show-stat notification arrives
			// with canShow true.
			needShow = true;
			break;
            case "notification_daily_quest_info":
            {
                // The reply is stored even when it isn't shown, so OnModuleSwitchedIn and later
                // claim or refresh replies can see it.
                dailyQuestVO = notification.Body as DailyQuestVO;
                // Shows the screen only after the FTE StoryStage is complete, outside any FTE
                // stage, and when the reply succeeded with at least one mission.
                if (canShow && FTEProxy.IsStageComplete(FTEProxy.FTEStage.StoryStage) && !FTEProxy.IsInFTEStage() && dailyQuestVO != null && dailyQuestVO.success && dailyQuestVO.m_mission != null && dailyQuestVO.m_mission.Length >= 1)
                {
                    dailyQuestView.SetContent(dailyQuestVO);
                    Push(true, true);

                    needShow = true;
                    // With no mission chosen yet, or with the help page open, the first tab and
                    // mission are selected. Otherwise the view's previously shown mission object
                    // is drawn again, and its one-based index picks the tab: mission index 3
                    // checks tagCheckboxes[2].
                    if (dailyQuestView.m_currentMission == null || dailyQuestView.m_helpView.activeInHierarchy)
                    {
                        dailyQuestView.tagCheckboxes[0].isChecked = true;
                        dailyQuestView.SetDetailContent(dailyQuestVO.m_mission[0]);
                    } else
                    {
                        dailyQuestView.tagCheckboxes[dailyQuestView.m_currentMission.index - 1].isChecked = true;
                        dailyQuestView.SetDetailContent(dailyQuestView.m_currentMission);
                    }
                }
                break;
            }
            case "notification_daily_quest_claim_reply":
            {
                // A claim reply carries one updated mission, which replaces its entry in the
                // stored info.
                UpdateCertainMission((notification.Body as DailyQuestClaimRefreshVO).m_mission);
                break;
            }
            case "notification_daily_quest_refresh_reply":
            {
                // The refresh count is decremented locally rather than read from the reply.
                // SetContent then redraws the remaining-refresh label before the new mission is
                // swapped in.
                dailyQuestVO.refreshCount--;
                dailyQuestView.SetContent(dailyQuestVO);
                UpdateCertainMission((notification.Body as DailyQuestClaimRefreshVO).m_mission);
                break;
            }
        }
    }

    /// <summary>
    /// Matches missions by their index field, not by array position, and replaces the stored entry.
    /// The details pane is redrawn only when it is showing that mission. A null mission changes
    /// nothing.
    /// </summary>
    private void UpdateCertainMission(DailyQuestMissionVO missionVo)
    {
        if (missionVo != null)
        {
            for (int i = 0; i < dailyQuestVO.m_mission.Length; i++)
            {
                if (dailyQuestVO.m_mission[i].index == missionVo.index)
                {
                    dailyQuestVO.m_mission[i] = missionVo;
                    if (dailyQuestView.m_currentMission != null && dailyQuestView.m_currentMission.index == missionVo.index)
                    {
                        dailyQuestView.SetDetailContent(missionVo);
                    }
                }
            }
        }
    }

    #endregion

    public override void handleAction(string action, object data, object sender)
    {
        switch (action)
        {
            case DailyQuestView.DQ_CLOSE:
            // Clearing needShow and the current mission means the next opening again waits for a
            // module request and starts on the first tab.
            needShow = false;
            Pop(true);
            dailyQuestView.m_currentMission = null;
            break;
            case DailyQuestView.DQ_HELP:
            dailyQuestView.SetHelpContent(dailyQuestVO);
            break;
            case DailyQuestView.DQ_CLAIM:
            // Claim and refresh act on whichever mission the details pane shows; with none
            // selected the click does nothing.
            if (dailyQuestView.m_currentMission != null)
            {
                dailyQuestProxy.ClaimDailyQuest(dailyQuestView.m_currentMission.index);
            }
            break;
            case DailyQuestView.DQ_REFRESH:
            if (dailyQuestView.m_currentMission != null)
            {
                // A mission with claimState 2, which the view labels as claimed, can't be
                // refreshed, so only an OK-only error dialog is shown.
                if (dailyQuestView.m_currentMission.claimState != 2)
                {
                    ConfirmationVO confirmation;
                    // With refreshes left, confirming runs RefreshConfirmCallback; with none left,
                    // confirming runs RefreshRunOutConfirmCallback, which opens the VIP intros
                    // instead.
                    if (dailyQuestVO.refreshCount > 0)
                    {
                        confirmation = new ConfirmationVO(DataStr.getString("dailyQuest.refresh.confirm"),
                            string.Empty,
                            ConfirmationVO.BUTTON_OK_CANCEL,
                            RefreshConfirmCallback,
                            true);
                    } else
                    {
                        confirmation = new ConfirmationVO(DataStr.getString("dailyQuest.refresh.runout"),
                            string.Empty,
                            ConfirmationVO.BUTTON_OK_CANCEL,
                            RefreshRunOutConfirmCallback,
                            true);

                    }
                    confirmation.SetButtonString("common.ok", "dfte.evolve.notnowbtn");
                    SendNotification("showConfirmation", confirmation);

                }
                else
                {
                    ConfirmationVO confirmation = new ConfirmationVO(DataStr.getString("dailyQuest.main.refreshError"),
                            string.Empty,
                            ConfirmationVO.BUTTON_OK,
                            null,
                            true);
                    SendNotification("showConfirmation", confirmation);
                }

            }
            break;
            case DailyQuestView.DQ_CHOOSE_MISSION:
            // data is the tab number from the view's ChooseTagByID, used directly as a zero-based
            // position in the mission array. For example, tab 4 with three missions fails the
            // length check and nothing changes.
            int index = System.Convert.ToInt32(data);
            if (dailyQuestVO != null && dailyQuestVO.m_mission.Length > index && dailyQuestVO.m_mission[index] != null)
            {
                dailyQuestView.SetDetailContent(dailyQuestVO.m_mission[index]);
            }
            break;
            case DailyQuestView.DQ_BUY_VIP:
            SendNotification("module_vip");
            break;
        }

    }

    /// <summary>
    /// Reads the current mission when the dialog closes, so the refresh targets whatever mission is
    /// selected at confirmation time.
    /// </summary>
    void RefreshConfirmCallback(bool yes)
    {
        if (yes)
        {
            dailyQuestProxy.RefreshDailyQuest(dailyQuestView.m_currentMission.index);
            
        }
    }
    void RefreshRunOutConfirmCallback(bool yes)
    {
        if (yes)
        {
            SendNotification("vip_open_next_intros");
        }
    }

}
