/*
 * On press, tints the image button's target sprite and the optional front sprite to 70% grey, and
 * sets both back to white on release; a missing sprite is skipped.
 */
using UnityEngine;

public class DarkenButton : MonoBehaviour
{
	private UnityEngine.Color darkenColor = new UnityEngine.Color(0.7f, 0.7f, 0.7f, 1f);

	public UISprite frontSprite;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnPress(bool pressed) {
		var backgroundSprite = GetComponent<UIImageButton>().target;

		if (backgroundSprite != null) {
			backgroundSprite.color = pressed ? darkenColor : Color.white;
		}

		if (frontSprite != null) {
			frontSprite.color = pressed ? darkenColor : Color.white;
		}
	}
}
