using UnityEngine;

/// <summary>
/// A texture played as frames: a path ending "_0" is the first of frameCount frames "_0", "_1", ...
/// shown fps frames a second in a loop.
/// </summary>
public class UIAnimTexture : EXT_UITexture
{
	public int frameCount = 1;
	public float fps = 12f;

	private string framePrefix;
	private int frame;
	private float startTime;

	void Update()
	{
		if (frameCount <= 1 || string.IsNullOrEmpty(texturePath))
		{
			return;
		}
		if (framePrefix == null || !texturePath.StartsWith(framePrefix))
		{
			framePrefix = texturePath.Substring(0, texturePath.LastIndexOf('_') + 1);
			startTime = Time.time;
		}
		int f = (int)((Time.time - startTime) * fps) % frameCount;
		if (f != frame)
		{
			frame = f;
			setTexturePath(framePrefix + f, false);
		}
	}
}
