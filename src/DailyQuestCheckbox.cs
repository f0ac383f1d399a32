using UnityEngine;

/// <summary>
/// A daily mission tab: when its checkbox turns on, clickHandler hears the tab's index.
/// </summary>
public class DailyQuestCheckbox : MonoBehaviour
{
	public int tabIndex;
	public System.Action<int> clickHandler;

	void OnActivate(bool isChecked)
	{
		if (isChecked && clickHandler != null)
		{
			clickHandler(tabIndex);
		}
	}
}
