/*
 * Builds a list row for one reward group: it shows the group's localized name, keyed by the
 * 0-based groupId plus one, fills the member list, and passes table repositioning up to parent
 * objects.
 */
using UnityEngine;

public class GuildBossResultGroupView : CommonListItem {
	public UILabel groupName;
	public CommonList memberList;
	
	public UITable listTable;

	public void Awake()
	{
		listTable.onReposition = OnReposition;
	}

	public override void SetContent(System.Object data)
	{
		GuildBossResultGroup presentData = data as GuildBossResultGroup;
		groupName.text = DataStr.getString("guild.boss.rewardGroup_"+(presentData.groupId+1));
		memberList.SetContent(presentData.members);
	}

	public void OnReposition(){
		gameObject.SendMessageUpwards("Reposition", SendMessageOptions.DontRequireReceiver);
	}
}
