/*
 * Data objects for the arena: big arenas contain small arenas with entry limits, reward tiers and
 * the player's standing, alongside rivals, rankings and battle results. Once data is filled in,
 * FixData on BigArenaVO or FightingRoomVO reaches each SmallArenaVO. That call stamps the local
 * time and derives per-reward flags from points and rank. PVPBaseVO supplies date and duration
 * formatting to the result, reward and ranking types built on it.
 */
using System;
using System.Collections.Generic;

public class ArenaReqVO
{
    public int min;
    public int max;
    public bool locked;
    public string type;
    public string[] parameters; // localization key placeholder value,optional

    public ArenaReqVO()
    {
    }
}

public class SmallArenaVO
{
    public string start; // start date     format : yyyy-MM-dd HH:mm:ss
    public string end; // end date     format : yyyy-MM-dd HH:mm:ss
    public int downCount;// countdown second number
    public string name; // small arena name
    public string rating; // current player rating in this arena
    public int streak; // current player streak in this arena
    public int win; // win battle number
    public int fail; // fail number
    public int rank; // current might rank in all atena list
    public int points; // current might point
    public int chainEnd;
    public int childId;
    public int bigArena;
    public int streakBonus;
    public string rewardStatus;
    public ArenaReqVO[] limit; // limit condition list, three types
    public AllRewardsVO rewards; // reward list,three types
    public string desc; // small arena description
    public int refreshGems; // gems to refresh rivals
    public int refreshTime;
    public int timestamp;
    public int playerCount;
    public int arenaStatus; //0: arena rivals not refreshed| 1: end this arena| 2: contain rival battles
    public int costType; // free = 0,might = 1, gems = 2  
    public int costValue; // cost value
    public int startDownCount;

    /// <summary>
    /// Needs rewards, rewards.might and rewards.rank to be non-null, since the loops dereference
    /// them. A might tier is collected once points reaches its threshold: 500 points marks tiers at
    /// 300 and 500 but not 800.
    /// </summary>
    public void FixData()
    {
        timestamp = PrivetorUtilities.Utils.ToUnixTime(System.DateTime.Now);
        foreach (ArenaRewardVO might in rewards.might)
        {
            might.bCollected = points >= might.points;
            if (might.bCollected)
            {
                // rewardStatus comes from the first collected tier in array order and is not
                // replaced once set, including by a value the data already carried.
                if (string.IsNullOrEmpty(rewardStatus))
                    rewardStatus = might.ratingName;
            }
        }
        foreach (ArenaRewardVO rank in rewards.rank)
        {
            // Both bounds are inclusive, so rank 7 falls in a 5 to 10 tier; a tier left at the
            // default highRank of -1 matches no rank above -1.
            rank.bRankHere = (this.rank >= rank.lowRank && this.rank <= (rank.highRank));
        }
    }
    /// <returns>有几个奖励已经领取</returns>
    public int GetCollectedNum()
    {
        // Counts bCollected flags, which FixData sets from points; without a FixData call the
        // count is whatever the data carried.
        int i = 0;
        foreach (ArenaRewardVO might in rewards.might)
        {
            i += (might.bCollected ? 1 : 0);
        }

        return i;
    }

    public int GetTotalNum()
    {
        return rewards.might.Length;
    }

    /// <summary>
    /// Returns true at the first locked entry; an empty limit array gives false, and a null one
    /// throws.
    /// </summary>
    public bool isForbidden()
    {
        foreach (ArenaReqVO arrVo in limit)
        {
            if (arrVo.locked)
            {
                return true;
            }
        }
        return false;
    }
}

public class BigArenaVO : BaseVO
{
    public int bigArenaId;
    public string bigArenaName;
    public string bigDesc;
    public SmallArenaVO[] children;
    public int specialItemId;
	public int specialItemCountdown = -1;
    public MightPool mightPool;

    /// <summary>
    /// Assumes children is non-null; each child stamps its own timestamp.
    /// </summary>
    public void FixData()
    {
        foreach (SmallArenaVO svo in children)
        {
            svo.FixData();
        }
    }
}

public class MightPool
{
    public int mightPoolMax;
    public int mightPoolCurrent;
}

public class ArenaRivalItemVO
{
    public string uid;
    public string leader;
    public string name;
    public int difficulty;
    public int winPoint;
    public int status;
    public int costType;  // free = 0,might = 1, gems = 2
    public int costValue;
}

public class FightingRoomVO : BaseVO
{
    public ArenaRivalItemVO[] rivals;
    public SmallArenaVO smallArena;
    public MightPool mightPool;

    /// <summary>
    /// Unlike BigArenaVO, this tolerates a missing smallArena.
    /// </summary>
    public void FixData()
    {
        if (smallArena != null)
        {
            smallArena.FixData();
        }
    }
}
public class StreakItemUsedVO : BaseVO
{
	public int chainEnd;
}
public class AllRewardsVO
{
    public ArenaRewardVO[] might;
    public ArenaRewardVO[] rank;
}

public class ArenaRewardVO : PVPBaseVO
{
    public int lowRank;
    /// <summary>
    /// The -1 and "C" defaults stay in place when the data supplies no value.
    /// </summary>
    public int highRank = -1;
    public int points;
    public string ratingName;
    public string rating = "C";
    public bool bCollected;
    public bool bRankHere;
    public RewardCardVO[] card;
    public RewardItemVO[] extra;
    public bool fix_isSelfHere;

    /// <summary>
    /// Calls fixData on each extra item; a null extra array is skipped.
    /// </summary>
    public void fixData()
    {
        if (extra != null)
        {
            foreach (RewardItemVO item in extra)
            {
                item.fixData();
            }
        }
    }
}
public class RewardItemVO : RewardBaseVO
{
    public override void fixData()
    {
        base.fixData();
    }
}

public class ArenaRankingListVO : BaseVO
{
    public int uid;
    public ArenaRankingVO[] top;
    public ArenaRankingVO self;
    public int scoreId = -1;
    public CastleGuildRankVO[] guildRankList;
    public CastleGuildRankVO selfRank;

    // guild castle
    public int specialItemCountdown;
    public int specialItemId;
    public AllRewardsVO rewards;

    public List<ArenaRankingVO> result;
    public List<CastleGuildRankVO> guildresult;
    /// <summary>
    /// Copies the arrays into lists; a null array leaves its list as it was rather than clearing
    /// it.
    /// </summary>
    public override void mergeSelfData()
    {
        if (top != null)
        {
            result = new List<ArenaRankingVO>(top);
        }
        if (guildRankList != null)
        {
            guildresult = new List<CastleGuildRankVO>(guildRankList); 
        }
    }
}

public class ArenaRankingVO : PVPBaseVO
{
    public int uid;
    public string name;
    public int rank;
    public int averageATK;
    public string leader;
    public int points;

    public string guildName;
}

public class CastleGuildRankVO
{
    public int rank;
    public int points;
    public string guildName;
}

public class RewardCardVO : DeckItemVO
{

}

public class SpecialItemVO
{
    public int itemId;
    public int points;
}

public class PVPResultVO : BaseVO
{
    public string rivalName;
    public string winner;
    public ResultRowVO[] thirdResult;
    public SpecialItemVO specialItems;
}

public class ResultRowVO : PVPBaseVO
{
    public string type;
    public float point;
    public int streakBonus;
}

public class ResultExtVO : PVPBaseVO
{
    public string key;
    public string val;
}
public class PVPBaseVO
{
    /// <summary>
    /// Index 0 is a filler so that DateTime.Month, 1 to 12, indexes the abbreviations directly.
    /// </summary>
    static string[] M_KEY = {
        "0", "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"
    };
     /// <summary>
     /// Throws FormatException unless s matches the pattern exactly; the null provider means the
     /// current culture is used.
     /// </summary>
     public DateTime str2DataTime(string s)
    {
        DateTime time = DateTime.ParseExact(s, "yyyy-MM-dd HH:mm:ss",null);
        return time;
    }
    /// <summary>
    /// Month 3 and day 5 give "Mar 5", with no zero padding on the day.
    /// </summary>
    public string strMonthDate(string s)
    {
        DateTime time = DateTime.ParseExact(s, "yyyy-MM-dd HH:mm:ss", null);
        return M_KEY[time.Month] + " " + time.Day;
    }

    /// <summary>
    /// Hours wrap at 24, dropping whole days: 90061 seconds is 25 hours, shown as 1, and the 61
    /// seconds left give "1:01:01". Minutes and seconds are padded to two digits, hours are not.
    /// </summary>
    public string ts2HMS(long ts)
    {
        long h = ts / 3600;
        h = h % 24;
        ts = ts % 3600;
        long m = ts / 60;
        long s = ts % 60;
        return string.Format("{0}:{1:00}:{2:00}", h, m, s);
    }
}

public class PVPInfoVO : PVPResultVO
{
    public BattleInfoVO battle;
}
