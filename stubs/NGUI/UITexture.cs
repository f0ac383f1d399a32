// UI kit stand-in (NGUI): a widget that shows a whole texture through its material.
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField] Material mMat;

    public Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }

    public Texture mainTexture
    {
        get { return mMat == null ? null : mMat.mainTexture; }
        set
        {
            if (mMat == null) mMat = new Material(Shader.Find("Unlit/Transparent Colored"));
            mMat.mainTexture = value;
        }
    }

    /// <summary>Scales the widget to the texture's size in pixels.</summary>
    public override void MakePixelPerfect()
    {
        Texture tex = mainTexture;
        if (tex != null && tex.width > 0 && tex.height > 0) transform.localScale = new Vector3(tex.width, tex.height, 1f);
        base.MakePixelPerfect();
    }
}
