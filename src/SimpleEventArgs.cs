using System;

/// <summary>
/// Event arguments that carry one value.
/// </summary>
public class SimpleEventArgs : EventArgs
{
	public object data;

	public SimpleEventArgs(object data)
	{
		this.data = data;
	}
}
