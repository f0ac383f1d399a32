/// <summary>
/// A BaseVO type that adds no members of its own.
/// </summary>
public class MiniGameVO : BaseVO
{
}
