/// <summary>
/// A sprite drawn tiled over its area.
/// </summary>
public class EXT_UITiledSprite : UISprite
{
	public override Type type
	{
		get { return Type.Tiled; }
		set { }
	}
}
