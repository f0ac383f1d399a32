/// <summary>
/// PVP模式
/// </summary>
public enum PVPMode
{
	PVP_ARENA = 0,							//竞技场
	PVP_CASTLE_MARCHING_ENCOUNTER=1,		//攻城野外遭遇
	PVP_CASTLE_NPC_ENCOUNTER=2,				//攻城守城（矿区）
	PVP_CASTLE_GARRISON_ENCOUNTER=3,		//攻城守城（要塞）
	/// <summary>
	/// PVP_NONE follows 3 and so has the value 4.
	/// </summary>
	PVP_NONE								//没有pvp
};
