/// <summary>
/// A card's definition in the card table (GDSVO.card, keyed by id). GrowType names the growth
/// columns of HP and ATK ("multiple1,multiple2"); nextEvolve is the id it evolves into.
/// </summary>
public class GDS_CardVO
{
	public int id;
	public int baseId;
	public int star;
	public int clan;
	public int gender;
	public int cost;
	public int HP;
	public int ATK;
	public int skillId;
	public int MaxLevel;
	public string GrowType;
	public int evolveLevel;
	public int maxEvolveLevel;
	public int nextEvolve;
	public int imgID;
	public int resType;
	public int borderType;
	public int count = 1;

	public DeckItemVO ToDeckItemVO()
	{
		DeckItemVO vo = new DeckItemVO();
		vo.id = id;
		vo.baseId = baseId;
		vo.star = star;
		vo.clan = clan;
		vo.gender = gender;
		vo.cost = cost;
		vo.HP = vo.baseHP = HP;
		vo.ATK = vo.baseATK = ATK;
		vo.skillId = skillId;
		vo.maxLevel = MaxLevel;
		vo.evolveLevel = evolveLevel;
		vo.maxEvolveLevel = maxEvolveLevel;
		vo.imgID = imgID;
		vo.resType = resType;
		vo.borderType = borderType;
		vo.count = count;
		return vo;
	}
}
