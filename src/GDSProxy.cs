/*
 * Holds the game design data (GDSVO) in a lazily created singleton that registers itself with the
 * application facade, and answers lookups and derived calculations from that data. Each gds_get*
 * lookup turns its key into a string and returns null when the table has no such entry. The cost,
 * preview and stat methods chain these lookups, so a missing row makes them throw. Setting gdsVO
 * rebuilds an (id, type) index of OTA rows, which GetOTAResVersion, IsInitialOTARes and
 * GetInitialMiscOTARes read. The VIP helpers read per-level arrays from the same data and combine
 * them with a player's VIPState.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class GDSProxy : Proxy
{
	/// <summary>
	/// GetVipState returns these states; StateCount comes after the real states and GetVipState
	/// never returns it.
	/// </summary>
	public enum VIPState
	{
		Error = -1,
		Active = 0,
		Expired,
		Disabled,
		StateCount
	}

	public new const string NAME = "gds_proxy";

	/// <summary>
	/// Backing field for Instance; onDestroy clears it, so the next Instance access builds and
	/// registers a new proxy.
	/// </summary>
	private static GDSProxy _instance;
	
	private GDSVO _gdsVO;
	
	/// <summary>
	/// OTA rows keyed by the (id, type) pair; KeyValuePair equality compares both strings, so two
	/// rows with the same pair collide and only the first is kept.
	/// </summary>
	private Dictionary<KeyValuePair<string, string>, OTAVersionVO> otaVersion = new Dictionary<KeyValuePair<string, string>, OTAVersionVO>();

	/// <summary>
	/// Each construction registers the new object with the facade under NAME; Instance constructs
	/// one only when _instance is null.
	/// </summary>
	public GDSProxy() : base(NAME){
		ApplicationFacade.Instance.RegisterProxy(this);
	}

	public static GDSProxy Instance {
		get {
			if(_instance == null){
				_instance = new GDSProxy();
			}
			return _instance;
		}
	}
	
	public static void onDestroy(){
		_instance = null;
	}
	
	public GDSVO gdsVO {
		get{
			return this._gdsVO;
		}
		// Assigning new data rebuilds the OTA index at once, so the assigned value needs a
		// non-null ota list or the foreach in ConstructOTADict throws.
		set{
			this._gdsVO = value;
			ConstructOTADict();
		}
	}
	
	/// <summary>
	/// Evolve cost is the BaseEvolveCost of vo1's star row, plus the fatherprice of vo1's level
	/// row, plus the motherprice of vo2's level row, truncated to int; e.g. 100 + 20.5 + 30.7 =
	/// 151.2 returns 151. The dictionary indexers throw when a star or level row is absent, and
	/// either card being null costs 0.
	/// </summary>
	public int calcEvolveCost(DeckItemVO vo1, DeckItemVO vo2){
		float cost = 0;
		
		if(vo1 == null || vo2 == null){
			return 0;
		}
		
		cost = gdsVO.rare[vo1.star+string.Empty].BaseEvolveCost
			+ gdsVO.grow[vo1.level+string.Empty].fatherprice
			+ gdsVO.grow[vo2.level+string.Empty].motherprice;
		
		
		return (int)cost;
	}
	
	/// <summary>
	/// Enhance cost is the leader's BaseMergeCost plus the targetprice of the leader's level, plus
	/// getFeederPrice for each non-null feeder, truncated once at the end. It throws when the
	/// leader's rare or grow row is missing.
	/// </summary>
	public int CalcEnhanceCost(DeckItemVO leader, List<DeckItemVO> trashList)
	{
		GDS_RareVO cfg_rare       = gds_getRareVO(leader.star);
		GDS_GrowVO cfg_leader     = gds_getGrowVO(leader.level.ToString());
		
		if(cfg_rare == null){
			throw new Exception("gds error when calling CalcEnhanceCost(), null == rareVO");
		}
		
		if(cfg_leader == null){
			throw new Exception("gds error when calling CalcEnhanceCost(), null == cfg_leader");
		}
		
		float total_price = cfg_rare.BaseMergeCost + cfg_leader.targetprice;

		foreach (DeckItemVO card in trashList){
			if(card == null){
				continue;
			}		
			
			total_price += getFeederPrice(card);
		}
		
		return (int)total_price;
	}
	
	/// <summary>
	/// Picks the feederpriceN column that matches the feeder's star in its level's grow row. It
	/// falls back to the generic feederprice when the star is outside 1..8 or that column is zero
	/// or below; e.g. star 3 with feederprice3 = 0 uses feederprice.
	/// </summary>
	private float getFeederPrice(DeckItemVO feeder){
		GDS_GrowVO cfg_feeder = gds_getGrowVO( feeder.level.ToString() );

		float rslt = 0;	

		switch(feeder.star){
			case 1: rslt = cfg_feeder.feederprice1; break;
			case 2: rslt = cfg_feeder.feederprice2; break;
			case 3: rslt = cfg_feeder.feederprice3; break;
			case 4: rslt = cfg_feeder.feederprice4; break;
			case 5: rslt = cfg_feeder.feederprice5; break;
			case 6: rslt = cfg_feeder.feederprice6; break;
			case 7: rslt = cfg_feeder.feederprice7; break;
			case 8: rslt = cfg_feeder.feederprice8; break;
			default:rslt = 0; break;
		}
		
		return rslt > 0 ? rslt : cfg_feeder.feederprice;
	}
	
	/// <summary>
	/// Works on the object that CopyFrom returns for a fresh DeckItemVO. Feeders are applied in
	/// list order until the level reaches the card's MaxLevel, and after each one the VIP amount is
	/// added and exp is turned into levels. HP and ATK are recomputed once, after the loop.
	/// </summary>
	public DeckItemVO CalcEnhancedPreview( DeckItemVO leaderCard, List<DeckItemVO> trashList, int VIPLV = 0){
		
		DeckItemVO rslt       = new DeckItemVO().CopyFrom(leaderCard);
		HDebug.Log("CalcEnhancedPreview  card = " + rslt.id + " exp = " + rslt.exp + " lv =" + rslt.level + "\n");
		int max_level 		  = gds_GetCard(rslt.id.ToString()).MaxLevel;
		float vipEXPRatio 	  = 0f;
		
		// The VIP amount is used only when VIPLV is positive and the VIP feature flag is on; it is
		// a flat exp value added after every processed feeder.
		if(VIPLV > 0 && ApplicationVO.IsFeatureOn(ApplicationVO.FEATURE_VIP)){
			GDSProxy gdsProxy = ApplicationFacade.Instance.RetrieveProxy(GDSProxy.NAME) as GDSProxy;
			//cfg is zero based, VIPLV is non-zero based
			vipEXPRatio = gdsProxy.GetAdditionalEnhanceEXPByVIP(VIPLV-1);
		}
		
		foreach(DeckItemVO card in trashList){
			
			if (card == null){
				continue;
			}
			
			// Checked against the level left by the previous feeder, so once the cap is reached
			// the remaining feeders add nothing.
			if (rslt.level >= max_level){
				break;
			}

			// A feeder id that appears in specialEnhance skips the normal formula. addLvl takes
			// precedence over addExp, and a row with both set to zero adds only the VIP amount.
			GDS_SpecialEnhanceVO sVO = gds_getSpecialEnhanceVO(card.id);
			if (sVO == null){				
				//regular card enhance
				GDS_RareVO  cfg_rare      = gds_getRareVO(card.star);
				GDS_CardEvloveLevelVO cfg_evolve   = gds_getEvolveVO(card.evolveLevel);
				// Normal feeder exp is the rare BaseExp times the evolve-level BaseExp, plus 70%
				// of all exp the feeder has accumulated; e.g. 50 × 2 + 1000 × 0.7 = 800.
				float  add_exp   = (float)(cfg_rare.BaseExp * cfg_evolve.BaseExp + _Get_Card_Total_Exp(card) * 0.7);
				HDebug.Log("_AddExp_With_Trash  card = " + card.id + " addExp = " + add_exp + "\n");
				rslt.exp        += (int)add_exp;
			}
			else if(sVO.addLvl != 0) {//special enhance with card
				// The level gain is clamped to max_level, and exp is reset to 0, which drops any
				// progress toward the next level.
				int tempLevel = rslt.level + sVO.addLvl;
				rslt.level = Mathf.Min(max_level, tempLevel);
				rslt.exp   = 0;
			}
			else if(sVO.addExp != 0){
				rslt.exp   += (int)(sVO.addExp);
			}

			//update exp with vip bonus
			rslt.exp +=(int)(vipEXPRatio);
			// Runs after every feeder so that the next iteration's cap check sees the new level.
			_UpdateLevel_With_Exp(rslt);
		}
		
		_Update_HP_ATK(rslt);
		
		return rslt;
	}
	
	public int GetMaxLevel(int cardId){
		return gds_GetCard(cardId.ToString()).MaxLevel;
	}
	
	/// <summary>
	/// Spends leader.exp on level-ups from the current level, each costing getGrowExp(level, star),
	/// until exp runs short or MaxLevel is reached. E.g. level 3 with exp 250 and costs of 100 then
	/// 200 rises to level 4 with 150 left, which is under 200, so it stops. EXP is then set to the
	/// next level's requirement, or at the cap both EXP and exp are set to 1. The same object is
	/// changed and returned.
	/// </summary>
	private DeckItemVO _UpdateLevel_With_Exp(DeckItemVO  leader)
	{
        HDebug.Log("_UpdateLevel_With_Exp  card = " + leader.id + " exp = " + leader.exp + " lv = " + leader.level + "\n");
        int maxLv = gds_GetCard(leader.id).MaxLevel;
        for (int i = leader.level; i < maxLv; i++)
        {
            float levelUpExp = getGrowExp(i, leader.star);

            if (leader.exp < levelUpExp)
            {
                break;
            }
			
            leader.level++;
            leader.exp -= (int)levelUpExp;
        }
		
        if (leader.level < maxLv){
            leader.EXP = (int)getGrowExp(leader.level, leader.star);
        }else{
            leader.level = maxLv;
            leader.EXP = leader.exp = 1;
        }
		
        return leader;
    }
	
    /// <summary>
    /// A star of 1..8 selects the expN column of the level's grow row; any other star, or a column
    /// that is zero or below, falls back to the generic exp. It throws when the level has no grow
    /// row.
    /// </summary>
    private float getGrowExp(int lv, int star){
		GDS_GrowVO cfg = gds_getGrowVO(lv.ToString());
		if(cfg == null){
			throw new Exception("gds error when calling getGrowExp(), return null ");
		}
		
		float rslt = 0;
		
		switch(star){
			case 1: rslt = cfg.exp1; break;
			case 2: rslt = cfg.exp2; break;
			case 3: rslt = cfg.exp3; break;
			case 4: rslt = cfg.exp4; break;
			case 5: rslt = cfg.exp5; break;
			case 6: rslt = cfg.exp6; break;
			case 7: rslt = cfg.exp7; break;
			case 8: rslt = cfg.exp8; break;
			default: rslt = 0; break;
		}
        
        return rslt > 0 ? rslt : cfg.exp;
    }
	
    /// <summary>
    /// GrowType is a comma list whose first entry names the HP multiplier column and whose second
    /// names the ATK column, defaulting to the first when there is only one entry. Base stats are
    /// multiplied by that column for every level from 1 to card.level inclusive, then truncated;
    /// e.g. base 100 with 1.5 at levels 1 and 2 gives 225 at level 2. Any name other than multiple1
    /// or multiple2 uses multiple3.
    /// </summary>
    public DeckItemVO _Update_HP_ATK(DeckItemVO card){
        string[] raiseType   = gds_GetCard(card.id).GrowType.Split(',');
        string gt_hp         = raiseType[0];
        string gt_atk        = (raiseType.Length > 1 ? raiseType[1] : gt_hp);
        HDebug.Log("gt_hp = " + gt_hp + " gt_atk = " + gt_atk + "\n");
        float base_hp        = card.baseHP;
        float base_atk       = card.baseATK;
        HDebug.Log("baseHP = " + base_hp + " baseATK=" + base_atk + "\n");
        for (int i = 1; i <= card.level; i++){
			
            // Every level from 1 to card.level needs a grow row, because growVO is dereferenced
            // directly.
            GDS_GrowVO growVO = gds_getGrowVO(i);
			float muti_hp      = gt_hp  == "multiple1" ? growVO.multiple1 : (gt_hp  == "multiple2" ? growVO.multiple2 : growVO.multiple3);
			float muti_atk     = gt_atk == "multiple1" ? growVO.multiple1 : (gt_atk == "multiple2" ? growVO.multiple2 : growVO.multiple3);
			
            base_hp  *= muti_hp;
            base_atk *= muti_atk;
        }
		
        card.HP  = (int)base_hp;
        card.ATK = (int)base_atk;
		
        return card;
    }
	
    /// <summary>
    /// Total invested exp is the current exp plus the cost of each level below the current one;
    /// e.g. level 3 with exp 40 and costs of 100 and 150 gives 290.
    /// </summary>
    public int _Get_Card_Total_Exp(DeckItemVO  card){
        float addExp  = card.exp;
        for (int i = 1; i < card.level; i++){
            addExp += getGrowExp( i, card.star);
        }

        HDebug.Log("card id= " + card.id + " lv="+ card.level + " star=" + card.star + "exp=" + addExp + "\n");
        return (int) addExp;
    }
	
	/// <summary>
	/// Looks up the card for key and then the card named by its nextEvolve; returns null if either
	/// lookup misses.
	/// </summary>
	public GDS_CardVO gds_GetNextEvolveCard(object key){
		string k = key.ToString();
        GDS_CardVO vo = gds_GetCard(k);
        if (vo != null)
        {
			vo = gds_GetCard(vo.nextEvolve+string.Empty);
        }
        return vo;
	}
	
	/// <summary>
	/// Every gds_* lookup converts its key with ToString, so an int and its decimal string reach
	/// the same entry; gdsVO must be set first.
	/// </summary>
	public GDS_CardVO gds_GetCard(object key){
		string k = key.ToString();
		if (gdsVO.card.ContainsKey(k)){
			return gdsVO.card[k];
		}
		return null;
	}
	
	public DeckItemVO gds_GetDeckItemVO(int cardId){
		GDS_CardVO cardVO = gds_GetCard(cardId.ToString());
		return cardVO == null ? null : cardVO.ToDeckItemVO();
	}
	
	public GDS_GrowVO gds_getGrowVO(object key){
		string k = key.ToString();
		if(gdsVO.grow.ContainsKey(k)){
			return gdsVO.grow[k];
		}
		return null;
	}
	
	public GDS_RareVO gds_getRareVO(object key){
		string k = key.ToString();
		if(gdsVO.rare.ContainsKey(k)){
			return gdsVO.rare[k];
		}
		return null;
	}
	
	public GDS_CardEvloveLevelVO gds_getEvolveVO(object key){
		string k = key.ToString();
		if(gdsVO.evolveLevel.ContainsKey(k)){
			return gdsVO.evolveLevel[k];
		}
		return null;
	}
	
	public GDS_SpecialEnhanceVO gds_getSpecialEnhanceVO(object key){
		string k = key.ToString();
		if(gdsVO.specialEnhance.ContainsKey(k)){
			return gdsVO.specialEnhance[k];
		}
		return null;
	}
	
	/// <summary>
	/// Rebuilds the index from the current data; a duplicate (id, type) pair is only logged, so the
	/// first occurrence wins.
	/// </summary>
	private void ConstructOTADict(){
		otaVersion.Clear();

		foreach(OTAVersionVO verData in _gdsVO.ota){
			KeyValuePair<string, string> key = new KeyValuePair<string, string>(verData.id, verData.type);
			if (!otaVersion.ContainsKey(key)) {
				otaVersion.Add(key, verData);
			} else {
				HDebug.Log(" ===================="+verData.id+"  " + verData.type);
			}
		}
	}
	
	/// <summary>
	/// Returns a fixed 5 when no row has this pair.
	/// </summary>
	public int GetOTAResVersion(string id, string type){
		KeyValuePair<string, string> key = new KeyValuePair<string, string>(id, type);
		if(otaVersion.ContainsKey(key)){
			return otaVersion[key].version;
		}
		return 5;
	}
	
	public bool IsInitialOTARes(string id, string type) {
		KeyValuePair<string, string> key = new KeyValuePair<string, string>(id, type);
		if(otaVersion.ContainsKey(key)){
			return otaVersion[key].isInitial != 0;
		}
		return false;
	}
	
	/// <summary>
	/// Collects the ids of rows whose type is the string "4" and whose isInitial flag is nonzero,
	/// in the dictionary's enumeration order.
	/// </summary>
	public List<string> GetInitialMiscOTARes()
	{
		List<string> initialList = new List<string>();
		
		foreach (OTAVersionVO var in otaVersion.Values) {
			if (var.type == "4" && var.isInitial != 0) {
				initialList.Add(var.id);
			}
		}
		
		return initialList;
	}
	
	
	/// <summary>
	/// Returns the 1-based lowest VIP level with a positive enhance bonus, or 0 if there is none;
	/// e.g. [0, 0, 30] gives 3.
	/// </summary>
	public int getEnhanceVipBonusLowLevel() {
		for ( int i=0 ; i< this.gdsVO.VIPCardEnhanceBonus.Length ; i++ ) {
			if (this.gdsVO.VIPCardEnhanceBonus[i] > 0) {
				return i+1;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Same scan as above, over VIPDoubleGuildBossReward.
	/// </summary>
	public int getGuildBossDoubleExpLowLevel() {
		for ( int i=0 ; i< this.gdsVO.VIPDoubleGuildBossReward.Length ; i++ ) {
			if ( this.gdsVO.VIPDoubleGuildBossReward[i] > 0 ) {
				return i+1;
			}
		}
		return 0;
	}
	
	
	
	
			
	//public methods for VIP extra bonus	
	public int GetAdditionalEnhanceEXPByVIP(int VIPLV){
		// These getters take a zero-based index and return 0 for an out-of-range index or a
		// missing array; callers that hold a 1-based VIP level subtract one first.
		if(VIPLV >= 0 && gdsVO.VIPCardEnhanceBonus != null && VIPLV < gdsVO.VIPCardEnhanceBonus.Length){
			return gdsVO.VIPCardEnhanceBonus[VIPLV];
		}
		return 0;
	}
	
	public float GetIncreasementBPByVIP(int VIPLV){
		if(VIPLV >= 0 && gdsVO.VIPBPIncreasement != null && VIPLV < gdsVO.VIPBPIncreasement.Length){
			return gdsVO.VIPBPIncreasement[VIPLV] / 10000;
		}
		return 0f;
	}
	
	public float GetIncreasementAPByVIP(int VIPLV){
		if(VIPLV >= 0 && gdsVO.VIPAPIncreasement != null && VIPLV < gdsVO.VIPAPIncreasement.Length){
			return gdsVO.VIPAPIncreasement[VIPLV] / 10000;
		}
		return 0f;
	}
	
	public float GetBPRecoverSpeedByVIP(int VIPLV){
		if(VIPLV >= 0 && gdsVO.VIPBPImproveRecovery != null && VIPLV < gdsVO.VIPBPImproveRecovery.Length){
			// The stored value is divided by 10000 after the float cast; e.g. 500 becomes 0.05.
			return (float)gdsVO.VIPBPImproveRecovery[VIPLV] / 10000;
		}
		return 0f;
	}
	
	public float GetAPRecoverSpeedByVIP(int VIPLV){
		if(VIPLV >= 0 && gdsVO.VIPImproveRecovery != null && VIPLV < gdsVO.VIPImproveRecovery.Length){
			return (float)gdsVO.VIPImproveRecovery[VIPLV] / 10000;
		}
		return 0f;
	}
	
	/// <summary>
	/// Decided by the remaining seconds and VIPEXPOfLV. No time and no exp gives Disabled, no time
	/// with exp gives Expired, and time left with exp of at least 1 gives Active. A null player or
	/// any other combination is logged and returns Error.
	/// </summary>
	public VIPState GetVipState(PlayerInfo vo)
	{
		if (vo == null) {
			Debug.LogError("Null PlayerInfo as input!");
			return VIPState.Error;
		}

		if (vo.VIPLeftSecs <= 0 && vo.VIPEXPOfLV <= 0) {
			return VIPState.Disabled;
		} else if (vo.VIPLeftSecs <= 0 && vo.VIPEXPOfLV > 0) {
			return VIPState.Expired;
		} else if (vo.VIPLeftSecs > 0 && vo.VIPEXPOfLV >= 1) {
			return VIPState.Active;
		} else {
			Debug.LogError("Error VIP state!");
			return VIPState.Error;
		}
	}
	
	/// <summary>
	/// Takes a 1-based VIP level, so level 2 reads VIPMoreDeck[1]; a level of 0 or below, a level
	/// past the array, or missing data gives 0.
	/// </summary>
	public int GetVIPMoreDeck(int vipLevel)
	{
		if (gdsVO == null || gdsVO.VIPMoreDeck == null) {
			return 0;
		}
		if (vipLevel <= 0 || vipLevel - 1 >= gdsVO.VIPMoreDeck.Length) {
			return 0;
		}
		
		return gdsVO.VIPMoreDeck[vipLevel - 1];
	}

	/// <summary>
	/// Shows the current level's extra-deck count, plus a second line for level+1 when that level
	/// also grants some, each level wrapped in its own color tag. A level with no bonus gives the
	/// NotVip string.
	/// </summary>
	public string GetVIPMoreDeckString(int vipLevel)
	{
		int count = GetVIPMoreDeck(vipLevel);
		int countNext = GetVIPMoreDeck(vipLevel + 1);
		
		if (count > 0) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder(DataStr.getString("chrome.card.desc.IsVip", "[00FF00]" + vipLevel.ToString() + "[-]", count));
			if (countNext > 0) {
				sb.Append("\n");
				sb.Append(DataStr.getString("chrome.card.desc.IsVip", "[FF0000]" + (vipLevel + 1).ToString() + "[-]", countNext));
			}
			return sb.ToString();
		}
		else {
			return DataStr.getString("chrome.card.desc.NotVip");
		}
	}

	/// <summary>
	/// Returns the 1-based first level with a nonzero guild bonus, or 0 when there is none or no
	/// array.
	/// </summary>
	public int GetGuildVipToggleLevel()
	{
		int result = 0;

		if (gdsVO.VIPGuildBonus != null) {
			for (int i = 0; i < gdsVO.VIPGuildBonus.Length; ++i) {
				if (gdsVO.VIPGuildBonus[i] != 0) {
					result = i + 1;
					break;
				}
			}
		}

		return result;
	}

	public float GetGuildVipExtraRatio()
	{
		float ratio = 0.0f;

		// VIPGGPExtra is read as a percentage: 25 gives 0.25.
		ratio = gdsVO.VIPGGPExtra / 100.0f;

		return ratio;
	}

	/// <summary>
	/// Needs an Active VIP state and a VIPLV at least as high as the first level whose monthly gift
	/// flag equals 1. When no level has that flag, the requirement stays int.MaxValue and this
	/// returns false.
	/// </summary>
	public bool IsVipMonthlyGiftEnabled(PlayerInfo info)
	{
		bool isEnabled = false;
		int reqLevel = GetVipMonthlyGiftRequirdLevel();
		if (info != null) {
			//check VIP state
			VIPState state = GetVipState(info);
			if (state == VIPState.Active) {
				isEnabled = info.VIPLV >= reqLevel;
			}
		}
		return isEnabled;
	}
	
	public int GetVipMonthlyGiftRequirdLevel()
	{
		int levelNum = int.MaxValue;
		
		//get required level
		if (gdsVO.VIPMonthlyGift != null) {
			for (int i=0; i<gdsVO.VIPMonthlyGift.Length; ++i) {
				if (gdsVO.VIPMonthlyGift[i] == 1) {
					levelNum = i+1;
					break;
				}
			}
		}
		
		return levelNum;
	}

	public bool IsVipRaiseTotalEnabled(PlayerInfo info)
	{
		bool result = false;
		if (gdsVO != null) {
			result = IsVipFunctionEnabled(info, gdsVO.VIPRaiseTotal);
		}
		return result;
	}
	
	public bool IsVipImproveRecoveryEnabled(PlayerInfo info)
	{
		bool result = false;
		if (gdsVO != null) {
			result = IsVipFunctionEnabled(info, gdsVO.VIPImproveRecovery);
		}
		return result;
	}
	
	/// <summary>
	/// True only when the player is Active and the entry for their 1-based VIPLV is positive; a
	/// level outside the array gives false.
	/// </summary>
	public bool IsVipFunctionEnabled(PlayerInfo info, int[] data)
	{
		bool result = false;
		if (info != null) {
			//check VIP state
			VIPState state = GetVipState(info);
			if (state == VIPState.Active && data != null) {
				if (info.VIPLV > 0 && info.VIPLV - 1 < data.Length) {
					result = data[info.VIPLV - 1] > 0;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the same fixed color tag whatever the player's state, as does the recovery variant
	/// below.
	/// </summary>
	public string GetVipRaiseTotalEnabledString()
	{
		string result = "[FFFA51]";
		return result;
	}
	
	public string GetVipImproveRecoveryEnabledString()
	{
		string result = "[FFFA51]";
		return result;
	}
}
