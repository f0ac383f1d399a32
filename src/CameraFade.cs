using UnityEngine;

/// <summary>
/// A full-screen colour overlay that fades from its colour to another over a time.
/// </summary>
public class CameraFade : MonoBehaviour
{
	public Color currentColor = new Color(0f, 0f, 0f, 0f);
	private Color startColor;
	private Color targetColor;
	private float fadeTime;
	private float elapsed;

	public void SetScreenOverlayColor(Color color)
	{
		currentColor = color;
		targetColor = color;
		fadeTime = 0f;
	}

	public void StartFade(Color target, float time)
	{
		startColor = currentColor;
		targetColor = target;
		fadeTime = time;
		elapsed = 0f;
		if (time <= 0f)
		{
			currentColor = target;
		}
	}

	void Update()
	{
		if (fadeTime > 0f && elapsed < fadeTime)
		{
			elapsed += Time.deltaTime;
			currentColor = Color.Lerp(startColor, targetColor, Mathf.Clamp01(elapsed / fadeTime));
		}
	}
}
