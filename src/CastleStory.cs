/*
 * Shows or hides this object; Close ignores the sender it is passed.
 */
using UnityEngine;

public class CastleStory : MonoBehaviour
{
	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Close(GameObject sender)
	{
		gameObject.SetActive(false);
	}
}
