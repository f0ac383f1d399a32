using UnityEngine;

/// <summary>
/// A screen-change animation: FocusIn shows it, FocusOut hides it.
/// </summary>
public class Transition : MonoBehaviour
{
	public void FocusIn()
	{
		gameObject.SetActive(true);
	}

	public void FocusOut()
	{
		gameObject.SetActive(false);
	}
}
