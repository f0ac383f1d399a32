using UnityEngine;

/// <summary>
/// A banner showing a featured card and its name; a tap on the card opens its profile.
/// </summary>
public class GachaAdCard : MonoBehaviour
{
	public Card card;
	public UILabel cardName;

	public void SetAdContent(GachaAdCardVO vo)
	{
		card.SetContent(vo.card);
		card.TouchToOpenCardProfile = true;
		cardName.text = DataStr.getString("card.name." + vo.card.id);
	}
}
