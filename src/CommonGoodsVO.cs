/// <summary>
/// Goods added to the player: type (SpecialItemType.NormalItem for a plain item), subtype (the
/// item id) and count.
/// </summary>
public class CommonGoodsVO : RewardBaseVO
{
}
