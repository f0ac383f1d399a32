/// <summary>
/// Reply of GachaService.getGacha: the summon offers and the banners; focusGachaId and
/// resetPosition are set by the client for the screen.
/// </summary>
public class GachaListVO : BaseVO
{
	public GachaItemVO[] gacha;
	public GachaAdCardVO[] banner;
	public string focusGachaId;
	public bool resetPosition;
}
