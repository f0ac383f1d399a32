using System.Collections.Generic;

/// <summary>
/// Reply of GachaService.getTargetGacha: the cards that may be chosen as an offer's target; the
/// client adds the offer's id, boost, stars and current target with fixData.
/// </summary>
public class TargetGachaVO : BaseVO
{
	public List<DeckItemVO> cards;
	public string gachaID;
	public string targetCardID;
	public float targetAddRate;
	public int stars;

	public void fixData(string gachaId, float addRate, string targetCardId, int stars)
	{
		gachaID = gachaId;
		targetAddRate = addRate;
		targetCardID = targetCardId;
		this.stars = stars;
	}

	public void Clear()
	{
		targetCardID = string.Empty;
		if (cards != null)
		{
			cards.Clear();
		}
	}
}
