/// <summary>
/// Asset pool ids; MAXID equals eleven, the number of pools listed before it.
/// </summary>
public enum AssetPoolId
{
	DEFAULT,
	SWAP,
	CARD_126,
	CARD_640,
	BG_QUEST,
	CREST_STYLE,
	CREST_EMBLEM,
	SMALL_CREST,
	SKILL_COMBO,
	ACHIEVEMENT_ICON,
	EVENT_CENTER,
	MAXID
}
