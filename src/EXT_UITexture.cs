/// <summary>
/// A UITexture that loads its texture by path.
/// </summary>
public class EXT_UITexture : UITexture
{
	public string texturePath;

	public void setTexturePath(string path, bool pixelPerfect = true)
	{
		texturePath = path;
		TextureHelper.SetTexture(this, TextureManager.Instance.GetTexture(path));
		if (pixelPerfect)
		{
			MakePixelPerfect();
		}
	}

	public void setTexture(string path)
	{
		setTexturePath(path, false);
	}
}
