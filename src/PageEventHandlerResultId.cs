// Copy from DataInterface (consts.py)
public enum PageEventHandlerResultId
{
	/// <summary>
	/// MAX counts the result codes (7); keep it last.
	/// </summary>
	NOTHING,
	ADD,
	DELETE,
	MARK,
	REPLACE,
	SHOWINFO,
	ERROR,
	MAX
}
