/*
 * Data classes for battle replays and the castle-siege event. A BattleInfoVO holds both sides'
 * squads and combos plus the rounds. Each PkRound names attacker and defender and lists the
 * skills, combos and revives that fired. Each PkSkill points to its numbers in PkSkillDetail and
 * to any lasting effect in PKSkillLastedDetail. The castle classes split into static configuration
 * under CastleGDS (castles, routes, way points, common timings) and per-player or per-castle state
 * and results; most of these replies derive from BaseVO and so carry its common fields.
 */
using System;
using UnityEngine;
using System.Linq;

/// <summary>
/// Adds no members, so it has every DeckItemVO field; its inherited CopyFrom returns a DeckItemVO,
/// not an ArmyCardVO.
/// </summary>
public class ArmyCardVO : DeckItemVO
{
}

    public class ArmyVO : System.Object
	{
		public ArmyCardVO[] cards;
		public ArmyPowerVO status;
	}
	
	public class ArmyComboVO : ComboItemVO
	{
        public string target;
		public string[] skillType;
	}

	/// <summary>
	/// Each stat is kept as a current value beside its maximum; HP 300 with maxHP 1200, for
	/// example, is one quarter of the maximum.
	/// </summary>
	public class ArmyPowerVO : System.Object
	{
		public int maxATK;
		public int ATK;
		public int maxHP;
		public int HP;
	}


	public class AvoidMagicHurtDetail
	{
	    public string squad;
	    public int avoidValue;
		public bool useOut = true; //是否消耗掉技能，全队免疫魔防挂掉后，死士免疫魔防缺失 #763
	}

	public class PkSkillDetail
{
	public int ATK;
	public int HP;
	public int AvoidHurt;
	public int Revive;
	
	public int stun;
	public int silence;
	public int freeze;
	
	public int AvoidMagicHurt;
	public int TriggerPossibleAdd;
	public string ReviveType;
    public AvoidMagicHurtDetail[] avoidMagicHurtDetail;
}

public class PkSkill
{
	public int skill;
	public int card;
	public string targetTeam;
	public string[] targetSquad;
	public PkSkillDetail skillDetail;
	public string subType;
	public int priority;
	public bool comboShouldRemove = true;
	public PKFeedback[] skillFeedback; //限制战斗反馈，全局反馈有个专属的地方，flag #749
	public PKSkillLastedDetail lastSkillDetail; //限制战斗技能，全局单项技能也是弄个专属的地方，flag #749
}



public class PKSkillLastedDetail
{
	public int skillID;
	public int lastRound;
	public int RoundHP;
	public int RoundATK;
	public bool avoidMagic;
	public int roundCounter;
	public string skillSubtype;
	public int priority;
	/// <summary>
	/// Copies all eight fields from anotherDetail into this instance and returns this, so a copy
	/// can be written as new PKSkillLastedDetail().CopyFrom(src). Every field is a value type or a
	/// string, so later assignments on either object do not reach the other. A null argument throws
	/// NullReferenceException.
	/// </summary>
	public PKSkillLastedDetail CopyFrom(PKSkillLastedDetail anotherDetail)
	{
        this.skillID = anotherDetail.skillID;
        this.lastRound = anotherDetail.lastRound;
        this.RoundHP = anotherDetail.RoundHP;
        this.RoundATK = anotherDetail.RoundATK;
        this.avoidMagic = anotherDetail.avoidMagic;
        this.roundCounter = anotherDetail.roundCounter;
        this.skillSubtype = anotherDetail.skillSubtype;
        this.priority = anotherDetail.priority;

        return this;
	}
}

/// <summary>
/// Here targetSquad is a single string, whereas PkSkill.targetSquad is an array.
/// </summary>
public class PKFeedback
{
    public int continuedRound;
    public int roundCounter;
    public string targetSquad;
    public int ATK;
    public int HP;
}

public class PkRound
{
	public bool action = true;
	public string attackTeam;
	public string attackSquad;
	public string defendTeam;
	public string defendSquad;
	public int hurtHP;
	public bool avoidHurt;
	public PkSkill[] skills;
	public PkSkill[] combos;
	public PkSkill Revive;
	public int reviveAt;
	
	public PKFeedback attackFeedback; //全局战斗反馈，专属第8个回合起始处，flag #749
	public PkSkill[] RoundRevives;
	public int[] roundHP; //回合内存活信息; 用于显示所有已进场的对手HP; 不包括回合内死亡信息; index是squad-1
}

/// <summary>
/// Both sides are stored the same way: squads as ArmyVO arrays and combos as jagged arrays, each
/// element itself an array of ArmyComboVO. The winner is held as a plain string.
/// </summary>
public class BattleInfoVO
{
	public BossItemVO boss;
	public ArmyVO[] selfSquads;
	public ArmyComboVO[][] selfCombos;
	public ArmyVO[] rivalSquads;
	public ArmyComboVO[][] rivalCombos;
	public PkRound[] rounds;
	public string winner;
	
}


	public class DynamicRewardData
	{
		public int id;
		public string name;
		public string des;
		public int count;
		public int score;
		public QuestRewardNewVO rewards;
	}
	public class RewardInfoVO
	{
		public int expFrom;
		public int expTo;
		public int gold;
		public int fp;
		public DropVO drop;
		public DynamicRewardData extraCityEvent;
	}
	/// <summary>
	/// Inherits BaseVO's common fields and adds the battle replay, its rewards and the slot-machine
	/// scoring result.
	/// </summary>
	public class PVEInfoVO : BaseVO
	{
		public BattleInfoVO battle;
		public RewardInfoVO rewards;
		
		public string source;
		public int bossCount;

		//slot机
		public SubmitPointsRetVO submitPointsRet;
		public bool showClick;
		public bool showTip;

		//#978 stepboss completing
		public bool cityCompleting;
	}

	/// <summary>
	/// slot机
	/// </summary>
	public class SubmitPointsRetVO : BaseVO
	{
		public int scoreItemId;
		public int scoreItemCount;
		public int skillTotalCount; 
	}
//----------------castle
	public class CastleSiegeVO : BaseVO
	{
		public UserCastle userCastle;
		public CastleGDS castleGDS;
		public int newEventId;
		public CastleBaseInfoVO[] castles;
		public int eventLeftSecs; //活动倒计时
	}

/// <summary>
/// Static siege configuration: castle definitions, routes that link two int castle ids with a step
/// count and a way-point string, and way points with integer x and y.
/// </summary>
public class CastleGDS{
	
	public CastleCommon castleCommon;
	public GDS_CastleInfo[] castleList;
	public GDS_CastleRoute[] castleRoute;
	public GDS_CastleWayPoint[] castleWayPoints;
}

public class GDS_CastleInfo
{
	public int id;
	public int type;
	public string img;
	public string name;
	public int territory;
	public string position;
	public string sceneName;
}

public class GDS_CastleRoute
{
	public int eventId;
	public int id;
	public int castleId_1;
	public int castleId_2;
	public int step;
	public string wayPoints;
}

public class UserCastle
{
	/// <summary>
	/// from, to and destination are strings, whereas GDS_CastleInfo and the route entries use int
	/// ids.
	/// </summary>
	public string from;
	public string to;
	public int step;
	public int totalSteps;
	public string destination;
	public int totalMovedSteps;
	public int totalStepsToDest;
	public string subEvent;
	public int moveType;
}

public class GDS_CastleWayPoint
{
	public string id;
	public int x;
	public int y;
}


	/// <summary>
	/// 公共配置 #613
	/// </summary>
	public class CastleCommon
	{
		/// <summary>
		/// Every timing and factor here is a float, including claimNum.
		/// </summary>
		public float claimNum;
		public float siegeTime;
		public float combatTime;
		public float recoveryTime;
		public float claimTime;
		public float protectionTime;
		public float injuryTime;
		public float centerFactor;
	}

	/// <summary>
	/// 城堡移动 #613
	/// </summary>
	public class CastleMoveVO : BaseVO
	{
		public UserCastle userCastle;
		public bool moveSucc;

		public int baseStatus;

		public VersusSideVO self;
		public VersusSideVO rivalCastle;
		public int costLimit; //行动力

		/// <summary>
		/// 战后展示的Drop
		/// </summary>
		public RewardBaseVO[] drop;
		public string rivalName;
		public int eventLeftSecs; //活动倒计时
	}

	public class CastleWalkVO
	{
		public int step;
		public bool moveSucc;
		public int type;
		public string reachedCastleID;
	}

	/// <summary>
	/// 行军遇敌
	/// </summary>
	public class CastleSiegeEncounterBattleVO : PVPResultVO
	{
		public BattleInfoVO battle;
		public UserCastle userCastle;
		public bool moveSucc;
		public bool combatSucc;
		public int baseStatus;
	}
	
	public class MarchInfoVO
	{
		/// <summary>
		/// 会在界面上闪烁
		/// </summary>
		public string reachedCastleID;
	}

	/// <summary>
	/// 涉及配置 #614
	/// </summary>
	public class CastleBaseInfoVO
	{
		public int castleId;
		public int status;//城堡状态，0不可用（不可攻打），1正常（可正常攻打，有Boss），2战斗中（显示讨伐中封底，有Boss），3防守（有Boss），4等待领取，5已领取
		public int nextStatusLeftSecs; //currentTime - beginTime
		public int ownClan;
		public int ownGuild;
		public GuildData guildData;
	}
		/// <summary>
		/// 城堡详情 #615
		/// </summary>
		public class CastleInfoVO : CastleBaseVO
		{
			/// <summary>
			/// The class derives from CastleBaseVO, not CastleBaseInfoVO, so these fields are its
			/// own members with the same names. Converting between the two types means copying each
			/// field. It also has baseStatus and every BaseVO field.
			/// </summary>
			public int castleId;
			public int status;
			public int nextStatusLeftSecs;
			public int ownClan;
			public int ownGuild;

			public GuildData guildData;

		    //#764 selfguild
		    public bool friendly;

			public bool canClaim;
			public bool isClaimed;
		    public int curCombatLevel;

			public CastleClaimItemVO[] claimItems;
			public CastleDefenseVO defenseVo;
			public int garrisonCastleId;
			public int playerGuildId;

			/// <summary>
			/// 活动倒计时
			/// </summary>
			public int eventLeftSecs;
		}
	
	public class GuildData
	{
		public string guildName;
		public int crestStyleId;
		public int crestBaseColor;
		public int crestPrimaryColor;
		public int crestEmblem;
	}

	/// <summary>
	/// 帮助上的Base详情 #747
	/// </summary>
	public class CastleBaseVO : BaseVO
	{
		/// <summary>
		/// 得到某个base的状态……
		/// </summary>
		public int baseStatus; //BeSiegedCommon = 1, Defeated = -1,

		/// <summary>
		/// The enum names only 0 and 1. Because baseStatus is a plain int, any other value has no
		/// member here and is compared as a raw number.
		/// </summary>
		public enum StatusCode
		{
			DEFAULT = 0,
			COMMON = 1,
		}
	}

	/// <summary>
	/// 获得帮助所需的各种详情
	/// </summary>
	public class CastleBaseStatusVO : BaseVO
	{
	    public CastleInfoVO[] castles;
	}

	public class CastleClaimItemVO
	{
		public string guildName;
		public int vote;
	}

	public class CastleDefenseVO
	{
		/// <summary>
		/// boss守护兵力
		/// </summary>
		public int garrisonTroopNum;
		/// <summary>
		/// boss当前血
		/// </summary>
		public int bossCurHp;
		/// <summary>
		/// boss最大血
		/// </summary>
		public int bossMaxHp;
		/// <summary>
		/// 四层展示
		/// </summary>
		public CastleDefenseItemVO[] itemVO;
	}

	/// <summary>
	/// 涉及配置 #622
	/// </summary>
	public class CastleDefenseItemVO
	{
		public int curHP;
		public int curLevel;
		public int curProgressValue;
		public int maxProgressValue;
		public int curLevelHp;
		public int curLevelAttack;
		public int nextLevelHp;
		public int nextLevelAttack;
		
		public int costGold;
		public int costWood;
		public int costStone;
		
		public int curLevelHPRecover;
		public int curLevelHPRecoverSecs; //这个时间内恢复
		public int nextLevelHPRecover;
		public int nextLevelHPRecoverSecs;
		
		/// <summary>
		/// 距离下次回血的时间，动态回血
		/// </summary>
		public int HPRecoverLeftSecs;
		public int HPRecover;
		public bool isMaxLevel;
	}

	public class CastleBossVO : BaseVO
	{
		public ChildBossVO[] childs;
		public BattleInfoVO battle;
		/// <summary>
		/// 推送boss战斗
		/// </summary>
		public string castleId;
	}

	public class CastleBattleResultVO : BaseVO
	{
		/// <summary>
		/// castleId is an int here but a string in CastleBossVO.
		/// </summary>
		public int castleId;
		public bool friendly;
		/// <summary>
		/// This success hides BaseVO.success. Code holding the object as a BaseVO reads the
		/// inherited field, while code holding it as CastleBattleResultVO reads this one, so the
		/// two values can differ.
		/// </summary>
		public bool success;
		public int ownClan;
		public string wallTime;
		public string guardsTime;
		public string lordProgress;
		public CastleBattleTopPlayerInfo[] topPlayerInfo;
		public int rank;
		public int attackers;
		public int defenders;
		public int wallStatus;
		public int guardsStatus;
		public int lordStatus;
		public string combatTime;

		/// <summary>
		/// 胜利后的结算
		/// </summary>
		public RewardCardVO[] card;
		/// <summary>
		/// guild fp
		/// </summary>
		public RewardItemVO[] extra;
	}

	public class CastleBattleTopPlayerInfo
	{
		public int ownClan;
		public int pvp;
		public DeckItemVO cardData;
	}
