/*
 * Page contract with Open and Close, events for when opening and closing complete, and data.
 */
using System;

public interface IUIPage {
	event EventHandler OpeningComplete;
	event EventHandler ClosingComplete;
	object Data { get; set; }
	void Open();
	void Close();
}
