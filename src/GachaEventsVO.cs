/// <summary>
/// Reply of GachaService.getGachaEvent: the recent draws.
/// </summary>
public class GachaEventsVO : BaseVO
{
	public GachaEventVO[] events;
}
