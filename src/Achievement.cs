/*
 * Holds one achievement's progress and rewards, and fetches its display text lazily. The first
 * text getter to run builds a padded key prefix from ID. Each getter then fetches one string from
 * DataStr under that prefix plus a suffix, and caches it. GetRewards splits the reward array into
 * card rewards and other rewards, and the two response types carry a list of items and the outcome
 * of a claim.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementItemVO
{
    public int ID;
    public int DependencyAchievementID;
    public int CurrentStep;
    public int TotalStep;
    public RewardBaseVO[] Rewards;
    public bool bClaimed;
    public string imageName;

    private string GlobalKey = string.Empty;
    private string Title = string.Empty;
    private string Description = string.Empty;
    private string Tips = string.Empty;

    public AchievementItemVO()
    {
    }

    /// <summary>
    /// Zero-pads ID to four digits between "Achievement." and a trailing dot: ID 42 counts two
    /// digits, adds two zeros and gives "Achievement.0042.". ID 0 counts no digits and gives
    /// "Achievement.00000.". An ID above 9999 is logged but still used, unpadded.
    /// </summary>
    private void Init()
    {
        GlobalKey = "Achievement.";
        int maxCount = 4;
        if (ID > 9999)
        {
            Debug.LogError("The achievement ID is too large, it should be smaller than 10000!");
        }

        int currLen = 0;
        for (int tmp = ID; tmp > 0; tmp = tmp / 10)
        {
            currLen += 1;
        }
        currLen = maxCount - currLen;
        while (currLen > 0)
        {
            GlobalKey += "0";
            currLen--;
        }
        GlobalKey += ID;
        GlobalKey += ".";
    }

    public string GetDescription()
    {
        if (GlobalKey == string.Empty)
        {
            Init();
        }
        // A lookup runs only while the cache is empty, so a lookup that returns empty is repeated
        // on the next call; title and tips behave the same way.
        if (string.IsNullOrEmpty(Description))
        {
            Description = DataStr.getString(GlobalKey + "exp");
        }
        return Description;
    }

    public string GetTitle()
    {
        if (GlobalKey == string.Empty)
        {
            Init();
        }
        if (string.IsNullOrEmpty(Title))
        {
            Title = DataStr.getString(GlobalKey + "name");
        }
        return Title;
    }

    public string GetTips()
    {
        if (GlobalKey == string.Empty)
        {
            Init();
        }
        if (string.IsNullOrEmpty(Tips))
        {
            Tips = DataStr.getString(GlobalKey + "tips");
        }
        return Tips;
    }

    public string GetIconPath()
    {
        return System.String.Empty;
    }

    public int GetCurrentStep()
    {
        return CurrentStep;
    }

    public int GetTotalStep()
    {
        return TotalStep;
    }

    public bool IsClaimed()
    {
        return bClaimed;
    }

    public bool IsCompleted()
    {
        // A claimed item counts as completed even while CurrentStep is below TotalStep.
        return bClaimed || CurrentStep >= TotalStep;
    }

    /// <summary>
    /// Null lists are replaced with new ones; otherwise results are appended to what the caller
    /// passed. A reward whose GetCard returns a card goes to cards, with the reward's count written
    /// onto that card. The rest go to otherRewards, and a reward that throws is logged with the
    /// item ID and skipped without stopping the loop.
    /// </summary>
    public void GetRewards(ref List<GDS_CardVO> cards, ref List<RewardBaseVO> otherRewards)
    {
        if (cards == null)
        {
            cards = new List<GDS_CardVO>();
        }
        if (otherRewards == null)
        {
            otherRewards = new List<RewardBaseVO>();
        }

        if (Rewards != null && Rewards.Length > 0)
        {
            foreach (RewardBaseVO reward in Rewards)
            {
                try
                {
                    GDS_CardVO card = reward.GetCard();
                    if (card != null)
                    {
                        card.count = reward.count;
                        cards.Add(card);
                    }
                    else
                    {
                        otherRewards.Add(reward);
                    }
                }
                catch (System.Exception e)
                {
                    Debug.LogError("Get rewards err: " + (reward == null).ToString() + " ID " + ID);
                }
            }
        }
    }
    public void Claim()
    {
        if (CurrentStep != TotalStep) return;
    }
}

public class AchievementVO : BaseVO
{
    public AchievementItemVO[] items;
}


public class AchievementClaimVO : BaseVO
{
    public bool bClaimSuccessfully;
    public int ID;
}
