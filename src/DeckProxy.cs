using System.Collections.Generic;
using PureMVC.Patterns;

/// <summary>
/// The player's cards and deck from the server, the pool of cards open to evolving, and the combos:
/// a combo is a skill of the card table whose switchSpecial lists the base ids of its member cards
/// ("101,102,103"); it is on when every member stands in the deck.
/// </summary>
public class DeckProxy : Proxy
{
	public new const string NAME = "DeckProxy";

	/// <summary>
	/// Index of the last squad the player has open.
	/// </summary>
	public static int maxSquadIndex;

	private List<DeckItemVO> evolveCards = new List<DeckItemVO>();

	public DeckProxy() : base(NAME)
	{
	}

	/// <summary>
	/// Fetches the cards and the deck (gids); the reply is kept as Data and sent as replyName.
	/// </summary>
	public void GetDeck(string replyName)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "CardService.getCards");
		DServerConnection.instance.Post<GetCardsVO>("api/card/getcards.php", dict, delegate(GetCardsVO vo)
		{
			if (vo.playerInfo != null)
			{
				maxSquadIndex = System.Math.Max(0, vo.playerInfo.maxSquad - 1);
			}
			Data = vo;
			evolveCards = new List<DeckItemVO>(vo.cards);
			foreach (DeckItemVO card in evolveCards)
			{
				if (System.Array.IndexOf(vo.deck, card.gid) >= 0)
				{
					card.parted = 1;
				}
			}
			SendNotification(replyName, vo);
		});
	}

	/// <summary>
	/// The cards that can still evolve.
	/// </summary>
	public List<DeckItemVO> GetEvolveCards()
	{
		return evolveCards.FindAll(c => c.canEvolve);
	}

	/// <summary>
	/// The cards that can be given up to evolve leader: other copies of the same card.
	/// </summary>
	public List<DeckItemVO> GetEvolveCards(DeckItemVO leader)
	{
		return evolveCards.FindAll(c => c.id == leader.id && c.gid != leader.gid);
	}

	public void EvolveDelCard(DeckItemVO card)
	{
		evolveCards.RemoveAll(c => c.gid == card.gid);
	}

	public void EvolveAddCard(DeckItemVO card)
	{
		evolveCards.Add(card);
	}

	/// <summary>
	/// The combos whose members all stand in deck (null slots are empty), with the deck's cards.
	/// </summary>
	public List<ComboItemVO> CaculateCombos(List<DeckItemVO> deck)
	{
		List<ComboItemVO> result = new List<ComboItemVO>();
		foreach (ComboItemVO combo in GetCombos())
		{
			ComboItemVO on = new ComboItemVO();
			on.skill = combo.skill;
			foreach (int baseId in combo.cards)
			{
				DeckItemVO card = deck.Find(c => c != null && c.baseId == baseId);
				if (card == null)
				{
					on = null;
					break;
				}
				on.cards.Add(card.id);
				on.deckItems.Add(card);
			}
			if (on != null)
			{
				result.Add(on);
			}
		}
		return result;
	}

	/// <summary>
	/// The combos that the card of baseId is a member of, each with its members as the card table
	/// defines them before any evolving.
	/// </summary>
	public static List<ComboItemVO> GetComboListByCardID(int baseId)
	{
		List<ComboItemVO> result = GetCombos().FindAll(c => c.cards.Contains(baseId));
		foreach (ComboItemVO combo in result)
		{
			foreach (int id in combo.cards)
			{
				foreach (GDS_CardVO card in GDSProxy.Instance.gdsVO.card.Values)
				{
					if (card.baseId == id && card.evolveLevel == 0)
					{
						combo.deckItems.Add(card.ToDeckItemVO());
						break;
					}
				}
			}
		}
		return result;
	}

	private static List<ComboItemVO> GetCombos()
	{
		List<ComboItemVO> combos = new List<ComboItemVO>();
		foreach (SkillVO skill in GDSProxy.Instance.gdsVO.skill.Values)
		{
			if (string.IsNullOrEmpty(skill.switchSpecial))
			{
				continue;
			}
			ComboItemVO combo = new ComboItemVO();
			combo.skill = skill.skillId;
			foreach (string id in skill.switchSpecial.Split(','))
			{
				combo.cards.Add(int.Parse(id));
			}
			combos.Add(combo);
		}
		return combos;
	}
}
