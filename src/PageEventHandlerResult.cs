/// <summary>
/// Pairs a result id from PageEventHandlerResultId with the event arguments that go with it.
/// </summary>
public struct PageEventHandlerResult
{
	public PageEventHandlerResultId errorId;
	public SimpleEventArgs arguments;
}
