using System;
using System.Collections.Generic;

/// <summary>
/// Contract for a list row holding data, index, visibility and check state.
/// </summary>
public interface IListItem {
	/// <summary>
	/// Occurs when checked state changed.
	/// </summary>
	event EventHandler<ItemEventArgs> checkHandler;

	/// <summary>
	/// The data should be seted seperately.
	/// </summary>
	/// <value>The data.</value>
	object Data {get; set;}
	/// <summary>
	/// The row's visibility, read and set by its list.
	/// </summary>
	bool Visible { get; set; }
	/// <summary>
	/// Position of this item within ItemList.
	/// </summary>
	int ItemIndex { get; set; }
	/// <summary>
	/// The whole list this item belongs to, shared with its siblings.
	/// </summary>
	List<object> ItemList { get; set; }
	bool IsChecked();
	/// <summary>
	/// Handlers are keyed by name, so each name maps to one handler.
	/// </summary>
	void SetHandlers(Dictionary<string, EventHandler<ItemEventArgs>> handlers);
	void EnterEditMod();
	void QuitEditMod();

	/// <summary>
	/// Called when specified item checked.
	/// </summary>
	void OnCheck();
}
