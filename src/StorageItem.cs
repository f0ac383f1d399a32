using UnityEngine;

/// <summary>
/// One card slot of a StorageTable and the card in it (data, null while empty). Dragging the card
/// away takes it out of the slot when the table's DragOutDetectHandler agrees.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class StorageItem : UIClicker
{
	public Card card;
	public DeckItemVO data;

	private StorageTable Table
	{
		get { return NGUITools.FindInParents<StorageTable>(gameObject); }
	}

	public void DragIn(DeckItemVO vo)
	{
		Show(vo);
		Table.OnSlotChanged();
	}

	public void Show(DeckItemVO vo)
	{
		data = vo;
		card.gameObject.SetActive(vo != null);
		if (vo != null)
		{
			card.SetContent(vo);
		}
	}

	public override void OnDragOver()
	{
		base.OnDragOver();
		if (data != null)
		{
			Table.DragOut(this);
		}
	}
}
