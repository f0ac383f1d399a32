/*
 * Fills one member row of a result group with name, performance, rank, per-fight records, roll
 * state and rewards. The name is coloured for the local player or for VIP members. For VIP members
 * it shows a VIP icon and moves the name, and for everyone else it picks a medal by group.
 */
using UnityEngine;

public class GuildBossResultMemberView : CommonListItem {
	public UILabel name;
	public UILabel performance;
	public UILabel[] fightsResult;
	public UILabel rollNum;
	public UILabel rank;
	public UISprite rankBG;
	public UITable listTable;
	public CommonList rewardsList;
	public UISprite VIPIcon;
	
	public Color myColor = new Color(11.0f/255.0f,217.0f/255.0f,90.0f/255.0f) ;
	public Color VIPColor = new Color(200.0f/255.0f,190.0f/255.0f,20.0f/255.0f) ;
	private float nameX;

	public void Awake()
	{
		listTable.onReposition = OnReposition;
		// Stores the name's original x so that later content for a non-VIP member can move it back
		// after a VIP member shifted it.
		nameX = name.transform.localPosition.x;
	}
	
	public override void SetContent(System.Object data)
	{
		GuildBossResultMember member = data as GuildBossResultMember;
		name.text = member.name;
		name.color = Color.white;
		bool isMe = false;
		// The local player is recognised by comparing names only.
		if(member.name == PlayerInfoProxy.GetPlayerInfo().name)
		{
			isMe = true;
			name.color = myColor;
		}
		performance.text = member.performance.ToString();
		rank.text = member.rank.ToString();
		for(int i=0;i<fightsResult.Length;i++)
		{
			// Records are asked for 1-based, so label i shows record i+1.
			fightsResult[i].text = member.GetFightRecord(i+1).ToString();
		}
		// A positive roll shows the number, 0 shows the not-rolled text, and a negative value
		// shows a dash.
		rollNum.text = member.rollNum>0?member.rollNum.ToString():(member.rollNum==0?DataStr.getString("guild.boss.notRolled"):"-");
		rewardsList.SetContent(member.rewards, member.factor);
		
		if(member.VIPLV > 0)
		{
			if(VIPIcon != null)
			{
				VIPIcon.gameObject.SetActive(true);
				// Level 5 gives vip_lv_05 and level 12 gives vip_lv_12.
				VIPIcon.spriteName = member.VIPLV>=10?"vip_lv_"+member.VIPLV:"vip_lv_0"+member.VIPLV;
				Vector3 pos = name.transform.localPosition;
				pos.x = 80.0f;
				name.transform.localPosition = pos;
			}
			
			// The player's own colour takes priority over the VIP colour.
			if(!isMe)
			{
				name.color = VIPColor;
			}
		}
		else 
		{
			if(VIPIcon != null)
			{
				VIPIcon.gameObject.SetActive(false);
				Vector3 pos = name.transform.localPosition;
				pos.x = nameX;
				name.transform.localPosition = pos;
			}
			// The medal is set only for non-VIP rows. Groups 0, 1 and 2 map to gold, silver and
			// cuprum, and any other group leaves the previous sprite unchanged.
			switch(member.group)
			{
			case 0:
				rankBG.spriteName = "battle_icon_medal_gold";
				break;
			case 1:
				rankBG.spriteName = "battle_icon_medal_silver";
				break;
			case 2:
				rankBG.spriteName = "battle_icon_medal_cuprum";
				break;
			default:
				break;
			}
		}
	}

	public void OnReposition(){
		gameObject.SendMessageUpwards("Reposition", SendMessageOptions.DontRequireReceiver);
	}
}
