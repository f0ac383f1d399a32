/*
 * Game data tables delivered by an upgrade reply. UpgradeVO pairs a versioned GDSVO of
 * configuration tables with a versioned string table. GDSVO keys most tables by string in
 * dictionaries, and holds crest, image, OTA and VIP settings as arrays.
 */
using System.Collections.Generic;
using System.Collections;

public class UpgradeVO : BaseVO {
    public UP_GDSVO gds;
    public UP_STRVO str;
}

public class UP_GDSVO {
    public string version;
    public GDSVO context;
}

public class UP_STRVO {
    public string version;
    /// <summary>
    /// Values arrive as object, so each one must be cast to its real type before use.
    /// </summary>
    public Dictionary<string, object> context;
}

public class GDSVO{
    public Dictionary<string, SkillVO> skill;
    public Dictionary<string, GDS_RareVO> rare;
    public Dictionary<string, GDS_GrowVO> grow;
    public Dictionary<string, SecretarySpeechVO> SecretarySpeech; // 助手说话
    public Dictionary<string, GDS_CardVO> card; //卡片定义
    public Dictionary<string, GDS_CardEvloveLevelVO> evolveLevel; // 卡片进化等级经验差异
	public Dictionary<string, GDS_SpecialEnhanceVO> specialEnhance;
	public Dictionary<string, GDS_HelpItem[]> help; //help帮助
	public GDS_CrestStyle[] CrestStyle;
	public GDS_CrestColor[] CrestColor;
	public GDS_CrestEmblem[] CrestEmblem;
	public string[] imgBoss;
	public string[] imgQuest;
	public OTAVersionVO[] ota;
	/// <summary>
	/// A non-generic Hashtable, so both keys and values come back as object and need casts.
	/// </summary>
	public Hashtable userVoice;//用来存储阿语男女ota文件

    /// <summary>
    /// VIP配置信息
    /// </summary>
	public int[] VIPCardEnhanceBonus;//宝物强化
    public string[][] VIPBenefitsConfig;//vip权益 或者集合
    public int[] VIPFteItemInfo; //vip6 自动boss道具
	public float[] VIPBPIncreasement;//vip体力上限
	public float[] VIPAPIncreasement;//vip行动力上限
	public int[] VIPMoreDeck;//vip玩家编成特殊
	public int[] VIPGuildBonus; //VIP玩家的编成窗口特殊
	public int VIPGGPExtra; //VIP玩家的ggp免邀
	public int[] VIPMonthlyGift;//vip玩家 月度礼包
	public int[] VIPImproveRecovery;//vip 行动力恢复加速条件
	public int[] VIPBPImproveRecovery;//vip 体力恢复加速条件
	public int[] VIPRaiseTotal;//指定vip加速体力恢复
	public int[] VIPDoubleGuildBossReward;//VIP玩家参加联盟boss活动
}
//new help
public class GDS_HelpItem
{
	public string label;
	public string button;
	public string title;
	public string content;
	public int buttonId;
}

//卡片LvUp表War_tb_rare
public class GDS_RareVO
{
    public int Star;
    public float BaseExp;
    public float BasePrice;
    public float BaseMergeCost;
    public float BaseEvolveCost;
}
//等级表 War_tb_grow
public class GDS_GrowVO
{
    /// <summary>
    /// The numbered columns exp1 to exp8 and feederprice1 to feederprice8 are separate fields, so
    /// selecting one by a computed index needs explicit branching.
    /// </summary>
    public int Level;
    public float exp;
    public float sellPrice;
    public float multiple1;
    public float multiple2;
    public float multiple3;
    public float fatherprice;
    public float motherprice;
    public float targetprice;
    public float feederprice;
    public float exp1;
    public float exp2;
    public float exp3;
    public float exp4;
    public float exp5;
    public float exp6;
    public float exp7;
    public float exp8;
    public float feederprice1;
    public float feederprice2;
    public float feederprice3;
    public float feederprice4;
    public float feederprice5;
    public float feederprice6;
    public float feederprice7;
    public float feederprice8;
}
//进化等级差异表
public class GDS_CardEvloveLevelVO
{
    public int level;
    public float BaseExp;
    public float sellPrice;
}
