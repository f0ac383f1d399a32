using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of card slots that cards are dropped into: capacity slots built from itemPrefab, spacing
/// apart. StorageUpdateHandler tells of every change. A card dragged out of its slot leaves it when
/// DragOutDetectHandler agrees (or is unset), and DragOutHandler gets {slot, card}.
/// </summary>
public class StorageTable : MonoBehaviour
{
	public StorageItem itemPrefab;
	public int capacity = 1;
	public float spacing = 140f;

	public event EventHandler<SimpleEventArgs> StorageUpdateHandler;
	public event EventHandler<SimpleEventArgs> DragOutHandler;
	public Func<UIClicker, bool> DragOutDetectHandler;

	private List<StorageItem> slots;

	private List<StorageItem> Slots
	{
		get
		{
			if (slots == null)
			{
				slots = new List<StorageItem>();
				for (int i = 0; i < capacity; i++)
				{
					StorageItem item = Instantiate(itemPrefab) as StorageItem;
					item.transform.parent = transform;
					item.transform.localPosition = new Vector3(i * spacing, 0, -1);
					item.transform.localScale = Vector3.one;
					item.Show(null);
					slots.Add(item);
				}
			}
			return slots;
		}
	}

	public StorageItem GetSlot(int index)
	{
		return index < Slots.Count ? Slots[index] : null;
	}

	public StorageItem GetEmptySlot()
	{
		return Slots.Find(s => s.data == null);
	}

	public List<DeckItemVO> GetDeckItems()
	{
		return Slots.FindAll(s => s.data != null).ConvertAll(s => s.data);
	}

	/// <summary>
	/// Empties the slot that holds vo.
	/// </summary>
	public void DragOutItem(DeckItemVO vo)
	{
		StorageItem slot = Slots.Find(s => s.data == vo);
		if (slot != null)
		{
			slot.DragIn(null);
		}
	}

	public void ClearSlots()
	{
		if (GetDeckItems().Count > 0)
		{
			Slots.ForEach(s => s.Show(null));
			OnSlotChanged();
		}
	}

	public void DragOut(StorageItem slot)
	{
		if (DragOutDetectHandler != null && !DragOutDetectHandler(slot))
		{
			return;
		}
		DeckItemVO vo = slot.data;
		slot.Show(null);
		if (DragOutHandler != null)
		{
			DragOutHandler(this, new SimpleEventArgs(new List<object> { slot, vo }));
		}
		OnSlotChanged();
	}

	public void OnSlotChanged()
	{
		if (StorageUpdateHandler != null)
		{
			StorageUpdateHandler(this, new SimpleEventArgs(null));
		}
	}
}
