/// <summary>
/// Reply of GameService.vipIntroInfo; the intro rows themselves come from the game data's VIP
/// benefit table.
/// </summary>
public class VIPIntroVO : BaseVO
{
}
