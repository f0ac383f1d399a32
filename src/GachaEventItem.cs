using UnityEngine;

/// <summary>
/// One row of the recent draws: the player's name, the card's icon and name, and the time.
/// </summary>
public class GachaEventItem : MonoBehaviour
{
	public UILabel playerName;
	public Card card;
	public UILabel cardName;
	public UILabel time;

	public void SetContent(GachaEventVO vo)
	{
		playerName.text = vo.name;
		card.setSmallCardId(vo.cardId, true);
		cardName.text = DataStr.getString("card.name." + vo.cardId);
		time.text = PrivetorUtilities.Utils.UnixTimeToString(vo.time);
	}
}
