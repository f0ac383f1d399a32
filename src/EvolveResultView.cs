using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The evolve result: the leader and the sacrifice given up, and the card they became with its HP
/// and ATK. A tap closes it.
/// </summary>
public class EvolveResultView : MonoBehaviour
{
	public Card leaderCard;
	public Card sacrificeCard;
	public Card newCard;
	public UILabel lb_HP;
	public UILabel lb_ATK;
	public UIEventListener.VoidDelegate onClickHandler;

	/// <summary>
	/// cards holds the leader, the sacrifice and the new card, in that order.
	/// </summary>
	public void SetContent(List<DeckItemVO> cards)
	{
		leaderCard.SetContent(cards[0]);
		sacrificeCard.SetContent(cards[1]);
		newCard.SetContent(cards[2]);
		lb_HP.text = cards[2].HP.ToString();
		lb_ATK.text = cards[2].ATK.ToString();
	}

	void OnClick()
	{
		if (onClickHandler != null)
		{
			onClickHandler(gameObject);
		}
	}
}
