// UI kit stand-in (NGUI): a sprite drawn as nine slices.
public class UISlicedSprite : UISprite
{
    public override Type type
    {
        get { return Type.Sliced; }
    }
}
