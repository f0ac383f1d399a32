// UI kit stand-in (NGUI): a sprite from an atlas, known by its name.
using UnityEngine;

public class UISprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
    }

    [SerializeField] string mSpriteName = "";
    [SerializeField] Type mType;
    [System.NonSerialized] UIAtlas mAtlas;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }

    public virtual Type type
    {
        get { return mType; }
        set { mType = value; }
    }

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }
}
