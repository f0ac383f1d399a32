/// <summary>
/// A talk shown with a drop.
/// </summary>
public class TalkVO
{
}
