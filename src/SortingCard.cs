using System.Collections.Generic;
using System.Linq;
using System.Reflection;

/// <summary>
/// Sorts card page items again by one DeckItemVO field; the sort is stable, so items equal in that
/// field keep the order of the sort before.
/// </summary>
public static class SortingCard
{
	public static void TwiceSort2(List<UICardPageItemVO> items, string prop, bool desc)
	{
		if (items == null)
		{
			return;
		}
		FieldInfo field = typeof(DeckItemVO).GetField(prop);
		List<UICardPageItemVO> sorted = desc
			? items.OrderByDescending(vo => field.GetValue(vo.data)).ToList()
			: items.OrderBy(vo => field.GetValue(vo.data)).ToList();
		items.Clear();
		items.AddRange(sorted);
	}
}
