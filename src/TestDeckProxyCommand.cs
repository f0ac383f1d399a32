/*
 * Compares client-side combo calculation with the server's combos and logs both for debugging.
 * SetData indexes the cards by gid, rebuilds the deck and splits its first twelve entries into
 * three teams of four. The global and per-team tests then log DeckProxy.CaculateCombos results
 * next to the server's globalCombo and teamCombo lists.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

public class TestDeckProxyCommand : SimpleCommand
{
	private GetCardsVO data;

	/// <summary>
	/// Holds the deck in gid order, with null where a gid matches no card.
	/// </summary>
	private List<DeckItemVO> deck = new List<DeckItemVO>();

	/// <summary>
	/// Holds three teams; team k holds deck entries 4k through 4k+3.
	/// </summary>
	private List<DeckItemVO>[] teams = new List<DeckItemVO>[] { new List<DeckItemVO>(), new List<DeckItemVO>(), new List<DeckItemVO>() };

	/// <summary>
	/// Keyed by card gid, as the deck lists gids.
	/// </summary>
	private Dictionary<int, DeckItemVO> cardMap = new Dictionary<int, DeckItemVO>(0);

	public TestDeckProxyCommand()
	{
	}

	public override void Execute(INotification notification)
	{
		GetCardsVO body = notification.Body as GetCardsVO;
		// SetData must run first, because both tests read deck, teams and data.
		this.SetData(body);
		this.TestGlobal();
		this.TestTeam();
	}

	private void DumpClientCombos(List<ComboItemVO> comboList)
	{
		HDebug.Log("================= client =====================\n");
		foreach (ComboItemVO combo in comboList)
		{
			string str = "[";
			foreach (int cardId in combo.cards)
			{
				str = string.Concat(str, cardId.ToString(), ",");
			}
			str = string.Concat(str, "]");
			HDebug.Log(string.Concat(new object[] { "client caculate:     skill id = ", combo.skill, "      cards = ", str, "\n" }));
		}
	}

	private void DumpServerCombos(DebugComboItemVO[] serverCombos)
	{
		HDebug.Log("================= server =====================\n");
		for (int i = 0; i < serverCombos.Length; i++)
		{
			DebugComboItemVO debugComboItemVO = serverCombos[i];
			string str = "[";
			for (int j = 0; j < debugComboItemVO.cards.Length; j++)
			{
				int cardId = debugComboItemVO.cards[j];
				str = string.Concat(str, cardId.ToString(), ",");
			}
			str = string.Concat(str, "]");
			HDebug.Log(string.Concat(new object[] { "server response:   skill id = ", debugComboItemVO.skill, "      cards = ", str, "\n" }));
		}
	}

	private void SetData(GetCardsVO vo)
	{
		this.data = vo;
		int length = vo.cards.Length;
		for (int i = 0; i < length; i++)
		{
			DeckItemVO deckItemVO = vo.cards[i];
			// If a gid appears twice, the later card replaces the earlier one.
			this.cardMap[deckItemVO.gid] = deckItemVO;
		}
		int deckLength = vo.deck.Length;
		for (int j = 0; j < deckLength; j++)
		{
			int gid = vo.deck[j];
			DeckItemVO card = null;
			// An unknown gid leaves card null, and the null is still added.
			this.cardMap.TryGetValue(gid, out card);
			this.deck.Add(card);
			// Integer division picks the team: j=5 gives 5/4=1, the second team. Entries from
			// index 12 onward go only into the full deck.
			if (j < 12)
			{
				this.teams[j / 4].Add(card);
			}
		}
	}

	private void TestGlobal()
	{
		HDebug.Log("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx  test GLOBAL below  xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx\n");
		DeckProxy deckProxy = Facade.RetrieveProxy("DeckProxy") as DeckProxy;
		List<ComboItemVO> comboItemVOs = deckProxy.CaculateCombos(this.deck);
		this.DumpClientCombos(comboItemVOs);
		this.DumpServerCombos(this.data.globalCombo);
	}

	private void TestTeam()
	{
		DeckProxy deckProxy = Facade.RetrieveProxy("DeckProxy") as DeckProxy;
		for (int i = 0; i < 3; i++)
		{
			HDebug.Log("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx  test TEAM below  xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx\n");
			List<ComboItemVO> comboItemVOs = deckProxy.CaculateCombos(this.teams[i]);
			this.DumpClientCombos(comboItemVOs);
			// Server team combos are logged only when teamCombo exists and has an entry for this
			// team.
			if (this.data.teamCombo != null && i < this.data.teamCombo.Length)
			{
				this.DumpServerCombos(this.data.teamCombo[i]);
			}
		}
	}
}
