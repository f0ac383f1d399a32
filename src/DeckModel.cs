/*
 * Card and deck data. DeckItemVO is one card with level, stats, evolution and lock state, plus the
 * HP and ATK bonus rule. DeckProfileVO turns a JSON profile string into a fixed number of saved
 * deck layouts. GetCardsVO bundles the card list, skill table, current deck and profile object.
 * BorderSpriteName maps borderType to sprite names in three styles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DeckItemVO
{
	public string name;
	public int baseId;
	/// <summary>
	/// 服务器例发牌的唯一性区分ID，区分同牌
	/// </summary>
	public int gid;
	public int id;
	//等级表数据
	public int level = 1;
	public int maxLevel;
	public int HP;
	public int ATK;

	public int skillId;
	public int clan;
	public int gender;
	public int cost;
	public int star;
	public int timestamp;
	public int gold;
	public int exp;
	public int EXP;
	public int count = 1;
	
	public int evolveLevel;

	public int imgID;
	public int maxEvolveLevel;
	/// <summary>
	/// Only lock_state == 1 counts as locked; 0, 2 or any other value reads false. IsParted applies
	/// the same rule to parted.
	/// </summary>
	public bool IsLocked
	{
		get {
			return lock_state == 1; 
                    }
	}
	public bool IsParted
	{
		get {
			return parted == 1; 
                    }
	}
	/// <summary>
	/// The comparison is strict: evolveLevel 3 with maxEvolveLevel 3 gives false, and a
	/// maxEvolveLevel of 0 gives false for any non-negative level.
	/// </summary>
	public bool canEvolve{
		get{ 
			return evolveLevel < maxEvolveLevel;
		}
	}

	public int baseHP;
	public int baseATK;
	/// <summary>
	/// 资源战增加卡片加成
	/// </summary>
	public int resType;

    /// <summary>
    /// 边框类型: 0, 普通; 1, 黄金
    /// </summary>
    public int borderType;
    //卡片属性加成

	public int getBonusHP(){
		// The bonus is 10% of HP at maxLevel and 5% below it, truncated toward zero by the int
		// cast. HP 1234 gives 123 at max level and 61 otherwise. getBonusATK applies the same rule
		// to ATK.
		float multiple=0;
		if (level == maxLevel){
			multiple = 0.1f;
		}
		else {
			multiple = 0.05f;
		}
		return (int)((float)HP * multiple);
	}

	public int getBonusATK(){
		float multiple=0;
		if (level == maxLevel){
			multiple = 0.1f;
		}
		else {
			multiple = 0.05f;
		}
		return (int)((float)ATK * multiple);
	}

    public int canExceed;

	/// <summary>
	/// Copies the listed fields from o into this card and returns this. count and canExceed are not
	/// copied and keep their current values. A null o throws.
	/// </summary>
	public DeckItemVO CopyFrom(DeckItemVO o){
		this.name = o.name;
		this.baseId = o.baseId;
		this.gid = o.gid;
		this.id = o.id;
		this.level = o.level;
		this.maxLevel = o.maxLevel;
		this.HP = o.HP;
		this.ATK = o.ATK;
		this.skillId = o.skillId;
		this.clan = o.clan;
		this.gender = o.gender;
		this.cost = o.cost;
		this.star = o.star;
		this.timestamp = o.timestamp;
		this.gold = o.gold;
		this.exp = o.exp;
		this.EXP = o.EXP;
		this.evolveLevel = o.evolveLevel;
		this.imgID = o.imgID;
		this.maxEvolveLevel = o.maxEvolveLevel;
		this.baseHP = o.baseHP;
		this.baseATK = o.baseATK;
		this.resType = o.resType;
        this.borderType = o.borderType;
		this.lock_state = o.lock_state;
		this.parted = o.parted;
		return this;
	}

	public int lock_state;
	public int parted;
}

public class EvolveResultVO:BaseVO{
	public DeckItemVO newCard;
}

public class SkillVO{
	public int skillId;
	public string skillType;
	public string whenTrigger;
	public string switchClan;
	public string switchSpecial;
	public string switchStar;
	public string switchCardLevel;
	public string switchHPNum;
	public string switchATKNum;
	public string switchFull;
	public string switchEvolveLevel;
	public int next = -1;
}

public class ComboItemVO
{
	public int skill;
	public List<int> cards = new List<int>();
	public List<DeckItemVO> deckItems = new List<DeckItemVO>();
}

public class DebugComboItemVO
{
	public int skill;
	public int[] cards;
}

public class DeckProfileOption
{
	public string name; 
	public int totalATK; //自动计算；可以错
	public int totalHP;
	public int totalCost; //可能错
	/// <summary>
	/// Twelve deck slots, each starting at -1; the totals above are stored values and are not
	/// computed from this array here.
	/// </summary>
	public int[] deck = new int[] {-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1};
	public string rank = "e";
	public int heroImg = -1;
}

public class DeckLocalProfile
{
	public List<DeckProfileOption> options;
}

public class DeckOptionCost
{
    public string costType;
    public int costNum;
}

public class DeckProfileVO
{
	public string profileStr;
    public DeckOptionCost[] slotCost;
	public DeckLocalProfile profile;
	public int nProfile = 3;
	public int maxProfile = 10;
	/// <summary>
	/// Clears profile first, so a null or empty profileStr, or JSON whose parse throws (the
	/// exception is caught and dropped), leaves profile null rather than stale. Call Check
	/// afterwards to get a usable profile.
	/// </summary>
	public void Parse()
	{
		profile = null;
		if (!string.IsNullOrEmpty (profileStr))
		{
			try
			{
				profile = JsonFx.Json.JsonReader.Deserialize<DeckLocalProfile> (profileStr);
			}
			catch (Exception)
			{
			}
		}
	}
	
	/// <summary>
	/// Forces profile.options to exactly nProfile entries. A null profile gets nProfile blank
	/// options, a short list is padded with blanks, and a longer one keeps only its first nProfile.
	/// With nProfile 3, five stored options become the first three, and one becomes three.
	/// </summary>
	public void Check()
	{
		if (profile==null)
		{
			profile = new DeckLocalProfile();
			profile.options = new List<DeckProfileOption>();
			for (int i=0; i<nProfile;i++)
			profile.options.Add(new DeckProfileOption());
		}
		else
		{
			for (int i= profile.options.Count;i<nProfile; i++)
			{
				profile.options.Add(new DeckProfileOption());
			}
		}
		if (profile.options.Count>nProfile)
		{
			profile.options.RemoveRange(nProfile,  profile.options.Count - nProfile);
		}
	}
}

public class GetCardsVO : BaseVO {
	public DeckItemVO[] cards;
	public List<SkillVO> skillGDS;//卡片技能表
	public int[] deck;
	public int totalATK;
	public int totalHP;
	public int totalCost;
	public int[] unlockLevel; // 卡槽解锁所需玩家等级
    public DebugComboItemVO[] globalCombo; // 全局combo，debug
    public DebugComboItemVO[][] teamCombo; // 分队combo
	public DeckProfileVO profileObj = new DeckProfileVO ();
}

public class CardDetailVO : BaseVO{
	public DeckItemVO detail;
}

public class CardLocklVO : BaseVO{
	public DeckItemVO lockcard;
}

/// <summary>
/// Each getter returns the normal sprite for borderType 0 and the golden one for any other value,
/// negatives included. The fields are public and not readonly, so assigning one changes the result
/// for every caller.
/// </summary>
public class BorderSpriteName
{
    //原来的边框 普通 和 荣誉
    public static string normal1 = "common_icon_bg_2";
    public static string golden1 = "common_icon_bg_2g";

    //新边框 普通 和 荣誉
    public static string normal2 = "card_border_frame_camelot";
    public static string golden2 = "card_border_frame_camelotg";

    public static string normal3 = "BigCardBorder";
    public static string golden3 = "BigCardBorderg";

    public static string getSpriteByBorderType1(int borderType)
    {
        if (borderType == 0)
        {
            return normal1;
        }
        else
        {
            return golden1;
        }
    }

    public static string getSpriteByBorderType2(int borderType)
    {
        if (borderType == 0)
        {
            return normal2;
        }
        else
        {
            return golden2;
        }
    }

    public static string getSpriteByBorderType3(int borderType)
    {
        if (borderType == 0)
        {
            return normal3;
        }
        else
        {
            return golden3;
        }
    }
}
