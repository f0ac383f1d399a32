/// <summary>
/// How the side bar hides: at once or moving down, with or without the buy-more button, and what
/// to call when it is done.
/// </summary>
public class HideSideBarParam
{
	public bool bNow;
	public bool bHideBuyMore;
	public UIEventListener.VoidDelegate cb;
}
