/*
 * Copies mAlpha into the attached UIWidget's color alpha every frame, so animating mAlpha fades
 * the widget.
 */
using UnityEngine;

public class AniAlpha : MonoBehaviour
{
	UIWidget widget;
	public float mAlpha = 1.0f;
	
	void Awake ()
	{
		widget = GetComponent<UIWidget>();
	}
	
	void Update()
	{
		SetAlpha(mAlpha);
	}
	
	void SetAlpha(float v)
	{
		if(widget != null)
		{
			Color c = widget.color;
			c.a = v;
			widget.color = c;
		}
	}
}
