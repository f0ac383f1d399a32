/*
 * Draws the daily-quest screen and turns its clicks into action strings for an IActionHandler,
 * which the mediator sets to itself. SetContent stores the quest info and updates the tabs and the
 * refresh-count label. SetDetailContent fills the mission pane and records m_currentMission, which
 * the handler reads for claim and refresh. For missions whose missionState isn't 0,
 * SetDetailContent reads the stored info's refresh count, so SetContent has to run first. Card and
 * reward clicks skip the handler and go straight to the global facade.
 */
using UnityEngine;
using PrivetorLab.Core;
using PrivetorUtilities;

public class DailyQuestView : MonoBehaviour
{
    /// <summary>
    /// Set by the mediator's constructor; the button handlers forward nothing while it is null.
    /// </summary>
    public IActionHandler actionHandler;
    public const string DQ_CLOSE = "dq_close";
    public const string DQ_HELP = "dq_help";
    public const string DQ_CLAIM = "dq_claim";
    public const string DQ_REFRESH = "dq_refresh";
    public const string DQ_CHOOSE_MISSION = "dq_choose_mission";
    public const string DQ_BUY_VIP = "dq_buy_vip";
    public GameObject m_missionView;
    public Transform m_cardRoot;
    public CommonReward[] m_commonRewards;
    public UILabel m_missionNameLabel;
    public UILabel m_missionGoalLabel;
    public UILabel m_missionDescLabel;
    /// <summary>
    /// Captured in Awake and written back by SetDetailContent each time, so the description label
    /// starts from its original position.
    /// </summary>
    public Vector3 m_missionDescPosition;
    public UILabel m_refreshTimesLabel;
    public GameObject m_refreshObj;
    public UILabel m_claimLabel;
    public UIImageButton m_claimButton;
    public UIImageButton m_refreshButton;
    public UISprite m_raritySprite;
    public UILabel m_rarityLabel;
    public UILabel m_noticeLabel;
    public UILabel m_swapTimesLabel;
    public GameObject m_helpView;
    public OTA_UITexture m_helpTexture;
    public UILabel m_helpLabel;
    public Vector3 m_helpLabelPosition;
    public Card m_cardPrefab;
    Card cardView;
    public UICheckbox[] tagCheckboxes;
    public UISprite[] tagSprites;

    /// <summary>
    /// Info from the latest SetContent; SetDetailContent uses its refreshCount to style the refresh
    /// button.
    /// </summary>
    DailyQuestVO dailyquestVO;

    /// <summary>
    /// The mission the detail pane last showed; the mediator reads its index for claim and refresh
    /// requests and clears it on close.
    /// </summary>
    public DailyQuestMissionVO m_currentMission;

    public void Awake()
    {
        // The card preview is created once, under m_cardRoot at z -1. It gets a 200 by 300 box
        // collider so it can be hit by clicks, and its clickHandler event goes to OnCardClick.
        cardView = Instantiate(m_cardPrefab) as Card;
        cardView.transform.parent = m_cardRoot;
        cardView.transform.localPosition = new Vector3(0, 0, -1);
        cardView.transform.localScale = Vector3.one;

        BoxCollider bc = cardView.gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(200, 300, 1);

        cardView.clickHandler += OnCardClick;

        foreach (UICheckbox item in tagCheckboxes)
        {
            // Each tab's DailyQuestCheckbox reports its number to ChooseTagByID; eventReceiver is
            // pointed at the checkbox's own object.
            item.GetComponent<DailyQuestCheckbox>().clickHandler = ChooseTagByID;
            item.eventReceiver = item.gameObject;
        }

        foreach (CommonReward cr in m_commonRewards)
        {
            // Reward icons don't open a card profile themselves; the click listener added here
            // sends their card to the card browser instead.
            cr.openCardProfile = false;
            UIEventListener eve = cr.gameObject.AddComponent<UIEventListener>();
            eve.onClick = onRewardCardClick;
        }

        m_missionDescPosition = m_missionDescLabel.transform.localPosition;
        m_helpLabelPosition = m_helpLabel.transform.localPosition;

    }

    public void SetContent(DailyQuestVO vo)
    {
        dailyquestVO = vo;
        // The loop stops one short of the array end, so the last checkbox keeps its current active
        // state. The others are active only where a mission exists: three missions activate
        // checkboxes 0 to 2.
        for (int dex = 0; dex < tagCheckboxes.Length - 1; dex++)
        {
            tagCheckboxes[dex].gameObject.SetActive(dex < vo.m_mission.Length);
        }
        m_swapTimesLabel.text = string.Format(DataStr.getString("dailyQuest.main.refreshTimes"), vo.refreshCount, vo.totalCount);
    }

    public void SetDetailContent(DailyQuestMissionVO vo)
    {
        if (vo == null)
        {
            return;
        }
        // Set before any label is filled; a null vo returns early and keeps the previous mission
        // selected.
        m_currentMission = vo;
        m_missionDescLabel.transform.localPosition = m_missionDescPosition;
        Utils.SetLabel(m_missionNameLabel, DataStr.getString("dailyQuest.name." + vo.missionID));

        // claimState 1 enables claiming; 0 shows the same claim text with the button disabled; 2
        // shows the claimed text, disabled. Other values leave label and button as they were.
        switch (vo.claimState)
        {
            case 2:
            Utils.SetLabel(m_claimLabel, DataStr.getString("dailyQuest.main.claimed"));
            m_claimButton.isEnabled = false;
            break;
            case 1:
            Utils.SetLabel(m_claimLabel, DataStr.getString("dailyQuest.main.claim"));
            m_claimButton.isEnabled = true;
            break;
            case 0:
            Utils.SetLabel(m_claimLabel, DataStr.getString("dailyQuest.main.claim"));
            m_claimButton.isEnabled = false;
            break;
        }

        // Rarity values outside 0 to 5 leave the previous label text.
        switch (vo.missionRarity)
        {
            case 0:
            m_rarityLabel.text = "C";
            break;
            case 1:
            m_rarityLabel.text = "UC";
            break;
            case 2:
            m_rarityLabel.text = "R";
            break;
            case 3:
            m_rarityLabel.text = "SR";
            break;
            case 4:
            m_rarityLabel.text = "UR";
            break;
            case 5:
            m_rarityLabel.text = "L";
            break;
        }

        m_missionGoalLabel.text = string.Empty;

        // Each goal's desc is a string key; its text is formatted with that goal's args and
        // appended on a line of its own.
        for (int i = 0; i < vo.goals.Length; i++)
        {
            m_missionGoalLabel.text += string.Format(DataStr.getString(vo.goals[i].desc), vo.goals[i].args) + "\n";
        }

        m_missionDescLabel.text = DataStr.getString("dailyQuest.desc." + vo.missionID);

        // Reward slots are filled by position and surplus slots cleared with null. Two rewards and
        // four slots fill slots 0 and 1 and clear slots 2 and 3.
        if (vo.rewards != null && vo.rewards.Length > 0)
        {
            for (int i = 0; i < m_commonRewards.Length; i++)
            {
                if (vo.rewards.Length > i)
                {
                    m_commonRewards[i].SetContent(vo.rewards[i]);
                } else
                {
                    m_commonRewards[i].SetContent(null);
                }
            }
        } else
        {
            for (int i = 0; i < m_commonRewards.Length; i++)
            {
                m_commonRewards[i].SetContent(null);
            }
        }

        // missionState 0 shows the notice label and disables refreshing whatever refreshes remain.
        // Otherwise the button's sprites and state follow dailyquestVO.refreshCount, which
        // requires SetContent to have run.
        if (vo.missionState == 0)
        {
            m_noticeLabel.gameObject.SetActive(true);
            m_refreshButton.isEnabled = false;
        } else
        {
            m_noticeLabel.gameObject.SetActive(false);
            if (dailyquestVO.refreshCount > 0)
            {
                m_refreshButton.normalSprite = "button_nest_yellow";
                m_refreshButton.hoverSprite = "button_nest_yellow";
                m_refreshButton.collider.enabled = false;
                m_refreshButton.isEnabled = true;
            } else
            {
                m_refreshButton.normalSprite = "button_nest_disabled";
                m_refreshButton.hoverSprite = "button_nest_disabled";
                m_refreshButton.isEnabled = false;
                m_refreshButton.collider.enabled = true;
            }
        }
        // Brings back the mission pane in place of the help page, undoing SetHelpContent.
        m_helpView.SetActive(false);
        m_missionView.SetActive(true);
    }

    /// <summary>
    /// Tabs 0 to 4 forward the choice to the handler, then give that tab's sprite a _click suffix.
    /// For tab 1 that is dailyquest_2_click, and the other tabs get plain names. Any other number
    /// only resets all five sprites. The loops need at least five tagSprites.
    /// </summary>
    void ChooseTagByID(int tag)
    {
        if (tag < 5)
        {
            if (actionHandler != null)
            {
                actionHandler.handleAction(DQ_CHOOSE_MISSION, tag, this);
                for (int dex = 0; dex < 5; dex++)
                {
                    if (dex != tag)
                    {
                        tagSprites[dex].spriteName = "dailyquest_" + (dex + 1);
                    } else
                    {
                        tagSprites[dex].spriteName = "dailyquest_" + (dex + 1) + "_click";
                    }
                    tagSprites[dex].MakePixelPerfect();
                }
            }
        } else
        {
            for (int dex = 0; dex < 5; dex++)
            {
                tagSprites[dex].spriteName = "dailyquest_" + (dex + 1);
                tagSprites[dex].MakePixelPerfect();
            }
        }
    }

    public void SetHelpContent(DailyQuestVO vo)
    {

        m_helpLabel.transform.localPosition = m_helpLabelPosition;
        m_missionView.SetActive(false);
        m_helpView.SetActive(true);
        if (vo != null)
        {
            // The help image is loaded only when quest info is given; the pane switch happens
            // either way.
            m_helpTexture.SetMiscRes("dailyQuestHelpImage", false, AssetPoolId.DEFAULT);
        }
    }

    public void OnCardClick(object sender, SimpleEventArgs args)
    {
        // Only card data opens the card browser; any other data is ignored.
        DeckItemVO item = args.data as DeckItemVO;
        if (item != null)
        {
          ApplicationFacade.Instance.SendNotification( "showCardBrowserfromGacha", item);
        }
    }

    void onRewardCardClick(GameObject go)
    {
        DeckItemVO item = go.GetComponent<CommonReward>().Data.card;
        if (item != null)
        {
            ApplicationFacade.Instance.SendNotification("showCardBrowserfromGacha", item);
        }
    }

    void onClose()
    {
        // These handlers send no data; the mediator acts on its own stored info and on
        // m_currentMission.
        if (actionHandler != null)
        {
            actionHandler.handleAction(DQ_CLOSE, null, this);
        }
    }

    void onHelp()
    {
        if (actionHandler != null)
        {
            actionHandler.handleAction(DQ_HELP, null, this);
        }
    }

    void onClaim()
    {
        if (actionHandler != null)
        {
            actionHandler.handleAction(DQ_CLAIM, null, this);
        }
    }

    void onRefresh()
    {
        if (actionHandler != null)
        {
            actionHandler.handleAction(DQ_REFRESH, null, this);
        }
    }

    void onBuy()
    {
        if (actionHandler != null)
        {
            actionHandler.handleAction(DQ_BUY_VIP, null, this);
        }
    }
}
