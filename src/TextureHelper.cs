using UnityEngine;

/// <summary>
/// Puts textures on widgets and takes them off again, unloading them.
/// </summary>
public static class TextureHelper
{
	public static void SetTexture(UITexture widget, Texture texture)
	{
		widget.mainTexture = texture;
	}

	public static void UnloadTexture(UITexture widget)
	{
		if (widget.mainTexture != null)
		{
			Resources.UnloadAsset(widget.mainTexture);
		}
		widget.mainTexture = null;
	}

	public static void UnloadAnimTexture(UITexture widget)
	{
		UnloadTexture(widget);
	}
}
