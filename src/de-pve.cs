/*
 * Boss data for PVE: a boss entry with stats, timing, source and drops, and a list reply that
 * wraps those entries. It also holds a reward bundle of cards and extra items, and a module-open
 * request with one string parameter.
 */
using UnityEngine;

public class OpenModuleWithParameterVO
{
	public string moduleKey;
	public string parameter;
	public OpenModuleWithParameterVO(string moduleKey,string parameter)
	{
		this.moduleKey = moduleKey;
		this.parameter = parameter;
	}
}
public class BossRewardVO{
	public RewardCardVO[] card;
	public RewardItemVO[] extra;
}

public class BossItemVO{
	public int battleId;
	public int bossId;
	public int cardId;
	public int level;
	public int battles;
	public string name;
	public int HP;
	public int  ATK;
	public int  maxHP;
	public int finder;
	public string createTime;
	public bool isDead;
	public string downCount;
    public int downCountInt;//去掉小数点
	public string source;
	public int imgID;
	public int cardImgID;
	public int dieTime;
	public int mutate;
	public string type;
	/// <summary>
	/// Two drop shapes coexist: drop as a BossRewardVO of cards and extras, and newDrop as an array
	/// of QuestRewardNewVO.
	/// </summary>
	public BossRewardVO drop;
    public QuestRewardNewVO[] newDrop;
    public int leftTime;
}

public class BossListVO:BaseVO {
	public BossItemVO[] bossList;
}
