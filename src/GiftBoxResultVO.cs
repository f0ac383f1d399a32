/// <summary>
/// A BaseVO subclass that adds no fields of its own.
/// </summary>
public class GiftBoxResultVO : BaseVO
{
}
