/*
 * Shows one guild boss result: the crest, boss icon, group list, roll controls, countdowns and the
 * player's own stats. It turns button presses and the countdown's end into actions for its
 * handler. The same roll button rolls while rollNum is 0 and otherwise asks for the result again.
 */
using PrivetorLab.Core;
using UnityEngine;

public class GuildBossResultView : MonoBehaviour {
	
	public IActionHandler actionHandler;

	public CommonList groupList;
	public GameObject rollPanel;
	public UILabel rollNum;
	public GameObject rollNumObj;
	public UILabel buttonTxt;
	
	public CountDown countdown;
	
	public GuildCrest crestPrefab;
	public GameObject crestRoot;
	
	private GuildCrest crestObject;
	
	public OTA_UITexture bossIcon;

	public UILabel battleResult;
	public OTA_UITexture playerIcon;
	public UILabel myPerformance;
	public UILabel myCombatRank;
	public UILabel myRewardGroup;
	public CountDown bossCountDown;
	
	public UILabel vipTips;
	
	private GuildBossResult data;
	
	// Use this for initialization
	public void Awake () {
		// Parenting in Unity keeps world scale. With the root temporarily at scale one, the crest
		// keeps its prefab scale as its local scale, and restoring the root's scale then scales
		// the crest along with it.
		Vector3 scale = crestRoot.transform.localScale;
		crestRoot.transform.localScale = Vector3.one;
		crestObject = GameObject.Instantiate(crestPrefab) as GuildCrest;
		crestObject.transform.parent = crestRoot.transform;
		crestObject.transform.localPosition = Vector3.zero;
		crestRoot.transform.localScale = scale;
	}
	
	public void SetContent(GuildBossResult vo)
	{
		data = vo;
		// The crest fields are copied into a fresh CrestSetting for the crest object.
		CrestSetting crestSetting = new CrestSetting();
		crestSetting.crestBaseColor = vo.crest.crestBaseColor;
		crestSetting.crestEmblem = vo.crest.crestEmblem;
		crestSetting.crestPrimaryColor = vo.crest.crestPrimaryColor;
		crestSetting.crestStyleId = vo.crest.crestStyleId;
		crestObject.SetContent(crestSetting);

		bossIcon.SetLatestCardRes(vo.imgID.ToString(), Card.CardSizeT.SIZE_126_126, AssetPoolId.DEFAULT);
		
		groupList.SetContent(vo.groups);
		rollNum.text = vo.rollNum.ToString();
		// A rollNum of 0 means not yet rolled: the number is hidden and the button reads roll.
		// Otherwise the number is shown and the button reads view all.
		if(vo.rollNum == 0)
		{
			rollNumObj.SetActive(false);
			buttonTxt.text = DataStr.getString("guild.boss.list_roll");
		}
		else
		{
			rollNumObj.SetActive(true);
			buttonTxt.text = DataStr.getString("guild.boss.list_viewAll");
		}
		// The panel shows only for a ranked player whose roll is still possible, meaning isRoll is
		// set or the player has not rolled and time remains. For example, rank 3, rollNum 0,
		// leftRollTime 0 and isRoll false keep it hidden.
		rollPanel.SetActive((vo.my != null && vo.my.rank != -1) && (vo.isRoll || (vo.rollNum == 0 && vo.leftRollTime > 0)));
		countdown.CountDownSecond = vo.leftRollTime;
		countdown.gameObject.SetActive(vo.rollNum == 0);
		int avatarId = PlayerInfoProxy.GetPlayerInfo().leaderCard.imgID;
		playerIcon.SetLatestCardRes(avatarId.ToString(), Card.CardSizeT.SIZE_126_126, AssetPoolId.DEFAULT);
		if(vo.my != null && vo.my.rank != -1)
		{
			myPerformance.text = vo.my.performance.ToString();
			myCombatRank.text = vo.my.rank.ToString();
			// The group is 0-based, so group 0 uses the key suffix 1.
			myRewardGroup.text = DataStr.getString("guild.boss.rewardGroup_"+(vo.group+1));
		}
		else
		{
			myPerformance.text = "-";
			myCombatRank.text = "-";
			myRewardGroup.text = "-";
		}
		
		battleResult.text = DataStr.getString("guild.boss.result_"+vo.bossResult);
		
		// A negative or zero leftDieTime sets the boss countdown to 0.
		if(vo.leftDieTime>0)
		{
			bossCountDown.CountDownSecond = vo.leftDieTime;
		}
		else
		{
			bossCountDown.CountDownSecond = 0;
		}
		
		if(ApplicationVO.IsFeatureOn(GameFeature.VIP_GUILD_BOSS_EXP))
		{	
			vipTips.text = DataStr.getString("vip.guildBoss.text.tips", GDSProxy.Instance.getGuildBossDoubleExpLowLevel());
		}
		else
		{
			vipTips.gameObject.SetActive(false);
		}
	}	
	
	void OnClose()
	{
		if(actionHandler != null) {
			actionHandler.handleAction("close", null, null);
		}
	}
	
	void OnRoll()
	{
		if(actionHandler != null) {
			// Reads data from the last SetContent call to choose between rolling and re-entering.
			if(data.rollNum == 0)
			{
				actionHandler.handleAction("roll", null, null);
				SoundHelper.PlaySFX("SFX/GuildRaid/RollDice");
			}
			else
			{
				actionHandler.handleAction("reEnter", null, null);
			}
		}
	}
	
	/// <summary>
	/// When the countdown ends, this also sends reEnter so the result is requested again.
	/// </summary>
	void OnCountdownOver()
	{
		if(actionHandler != null) {
			actionHandler.handleAction("reEnter", null, null);
		}
	}
}
