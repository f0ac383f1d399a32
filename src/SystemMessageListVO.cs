/// <summary>
/// Declares no fields or methods, so its data is only what it inherits from BaseVO.
/// </summary>
public class SystemMessageListVO : BaseVO
{
}
