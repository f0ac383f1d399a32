using UnityEngine;

/// <summary>
/// A short message that shows for a few seconds and then removes itself.
/// </summary>
public class GoogleQuestToast : MonoBehaviour
{
	public const float SHOW_TIME = 3f;

	public UILabel lb_content;

	public void SetContent(string msg)
	{
		lb_content.text = msg;
		Destroy(gameObject, SHOW_TIME);
	}
}
