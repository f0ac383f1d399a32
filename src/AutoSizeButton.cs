/*
 * Each frame widens the button's target to the label's scaled width plus 20, never narrower than
 * minWidth.
 */
using UnityEngine;

public class AutoSizeButton : MonoBehaviour
{
	public UIImageButton btn;
	public UILabel lb_text;
	
	public float minWidth=220f;
	
	// Update is called once per frame
	void Update ()
	{
		Vector2 size=lb_text.relativeSize*lb_text.transform.localScale.x;
		float width=Mathf.Max(minWidth, size.x+20f);
		Vector3 oldScale=btn.target.transform.localScale;
		btn.target.transform.localScale=new Vector3(width, oldScale.y, 1f);
	}
}
