using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The deck editor: the chosen squad's twelve slots (its DeckProfileOption.deck, card gids, -1 for
/// an empty slot) in three columns of four, and the player's cards on the card page, from the last
/// DeckProxy.GetDeck reply. SwitchSquad moves on to the next open squad; going back ends the
/// editing (editEndHandler).
/// </summary>
public class DeckEditPanelView : MonoBehaviour
{
	public UICardPage CardPickerPrefab;
	public UICardPage picker = null;
	public DeckColumnView columnPrefab;
	public UILabel squadLabel;

	public event EventHandler<SimpleEventArgs> editEndHandler;

	private int squadIndex;
	private List<DeckColumnView> columns = new List<DeckColumnView>();

	void Awake()
	{
		picker = Instantiate(CardPickerPrefab) as UICardPage;
		picker.transform.parent = transform;
		picker.transform.localScale = Vector3.one;
		picker.transform.localPosition = Vector3.zero;
		picker.clickHandler += delegate(UICardPageItem item)
		{
			return new PageEventHandlerResult() { errorId = PageEventHandlerResultId.SHOWINFO };
		};
		for (int i = 0; i < 3; i++)
		{
			DeckColumnView column = Instantiate(columnPrefab) as DeckColumnView;
			column.transform.parent = transform;
			column.transform.localScale = Vector3.one;
			column.transform.localPosition = new Vector3(i * column.spacing, 0, -1);
			column.mIndex = i;
			column.Reposition();
			columns.Add(column);
		}
	}

	public void SetEditor(int index)
	{
		squadIndex = index;
	}

	public int GetSquadIndex()
	{
		return squadIndex;
	}

	/// <summary>
	/// Shows the squad set by SetEditor.
	/// </summary>
	public void GetOut()
	{
		GetCardsVO vo = (ApplicationFacade.Instance.RetrieveProxy(DeckProxy.NAME) as DeckProxy).Data as GetCardsVO;
		vo.profileObj.Parse();
		vo.profileObj.Check();
		List<DeckProfileOption> squads = vo.profileObj.profile.options;
		int[] deck = squadIndex < squads.Count ? squads[squadIndex].deck : new int[0];
		for (int i = 0; i < columns.Count; i++)
		{
			List<DeckColumnItemView> items = columns[i].GetItems();
			for (int j = 0; j < items.Count; j++)
			{
				int slot = i * items.Count + j;
				int gid = slot < deck.Length ? deck[slot] : -1;
				items[j].SetContent(Array.Find(vo.cards, c => c.gid == gid), true);
			}
		}
		squadLabel.text = (squadIndex + 1).ToString();
		picker.SetPageContents(new List<DeckItemVO>(vo.cards).ConvertAll(c => new UICardPageItemVO(c)), 1);
	}

	public void SwitchSquad()
	{
		squadIndex = squadIndex >= DeckProxy.maxSquadIndex ? 0 : squadIndex + 1;
		GetOut();
	}

	public void OnClickGoBack()
	{
		if (editEndHandler != null)
		{
			editEndHandler(this, new SimpleEventArgs(squadIndex));
		}
	}
}
