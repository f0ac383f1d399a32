/*
 * Serializable snapshot of one player's account as the client holds it: profile, counters such as
 * gold, gems, AP, BP, cards and friends, deck stats, PvP record, social ids, castle resources and
 * VIP progress. It has no behaviour; nested objects carry level-up, leader card, unlock and fix-up
 * data.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerInfo
{
    public string uid;
    public string UDID;
    public string name;
    public int createTime;    
    public int clan;
    public int exp;
    public int lastExp;
    public int nextExp;    
    public int level;
    public int gold;    
    public int gems;
    public int curAP;
    public int maxAP;
    public int curBP;
    public int maxBP;
    public int maxCard;
    public int curCard;
    public int curFriend;
    public int maxFriend;
    public int friendPoint;
    public int points;
    public int fte;
    public int rank;
    public string deckRank;
    public int deckATK;
    public int deckHP;
    public int star;
    public int hero;
    public int heroImg;
    public int recoverAP;
    public int recoverBP;
    /// <summary>
    /// These speeds, and the later fields with initializers, keep their defaults whenever nothing
    /// assigns them: worldId 1, newMail -1, eventCenter true and eventCenterVersion 0.
    /// </summary>
    public int recoverAPSpeed = 180;
    public int recoverBPSpeed = 60;
    public int totalCost;
    public int pvewin;
    public int pvpwin;
    public int pvplose;
    public bool arenaLocked;
    public int lifeTimeSpent;
    public string lastPurchase;
    public string lastLogin;
    public string countryCode;
    public int worldId = 1;
    // new mail
    public int newMail = -1;
	public int longestStreak;
	public int uniqueCards;
    public int maxSquad;
    public string dateJoined;
    public LevelUpVO levelup;
    public string facebookId;
    public string gamecenterId;
    /// <summary>
    /// Both dictionaries are null until assigned, like every reference field here without an
    /// initializer.
    /// </summary>
    public Dictionary<string, int> achievments;
    public Dictionary<string, int> leaderboard;
    public DeckItemVO leaderCard;
    public S_PlyaerInfoFix fixData;
    public UnlockDataVO[] unlockData;
    public int pvp;

    // Castle
    public int wood;
    public int stone;
    public int kingdom;
    public int castlesNumber;

    public int guildStatus;
    public bool eventCenter = true;
    public bool firstEventCenterPop = false;
    public int eventCenterVersion = 0;
    public bool globalPackChanged = false;

    // VIP
    public int VIPEXP;
    public int VIPLV;
    // the left time in secs of current VIP time
    public long VIPLeftSecs;
    // 充值VIP经验的增加量
    public int VIPEXPIncreament;
    // 达到下一级VIP需要的经验总量
    public int VIPEXPOfLV;
    // 当前VIP积累的经验值占下一级的百分比
    public float VIPEXP_RAW;
}
