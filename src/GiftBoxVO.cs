/// <summary>
/// A BaseVO subclass with nothing declared beyond the base type.
/// </summary>
public class GiftBoxVO : BaseVO
{
}
