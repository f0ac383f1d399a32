/// <summary>
/// Level-up changes for max cards, points, AP and BP, each starting at 0, plus optional extra
/// reward items described by type, subtype and count.
/// </summary>
public class LevelUpVO {
	public int maxCardChange = 0;
	public int pointsChange = 0;
	public int APChange = 0;
	public int BPChange = 0;
	public LevelUpExtraVO rewards = null;
}

public class LevelUpExtraVO {
	public LevelUpRewardItemVO[] extra = null;
}

public class LevelUpRewardItemVO {
	public int type;
	public int subtype;
	public int count;
}
