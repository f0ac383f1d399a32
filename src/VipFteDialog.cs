using UnityEngine;

/// <summary>
/// The VIP tutorial's dialog: shown by the tutorial, closed by a tap.
/// </summary>
public class VipFteDialog : MonoBehaviour
{
	public void showDialog()
	{
		gameObject.SetActive(true);
	}

	void OnClick()
	{
		gameObject.SetActive(false);
	}
}
