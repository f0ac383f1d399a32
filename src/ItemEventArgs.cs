using System;

/// <summary>
/// Event arguments of a list item's handlers.
/// </summary>
public class ItemEventArgs : EventArgs
{
}
