using System;
using UnityEngine;

/// <summary>
/// One server of the development server list: a radio checkbox that tells selectedHandler the
/// server's key when it is checked.
/// </summary>
[RequireComponent(typeof(UICheckbox))]
public class ServerSelectItem : MonoBehaviour
{
	public UILabel lb_name;
	public Action<string> selectedHandler;
	private string key;

	public void SetContent(string key, string label)
	{
		this.key = key;
		lb_name.text = label;
		GetComponent<UICheckbox>().onStateChange = OnStateChange;
	}

	public void MarkAsSelected()
	{
		GetComponent<UICheckbox>().isChecked = true;
	}

	private void OnStateChange(bool state)
	{
		if (state && selectedHandler != null)
		{
			selectedHandler(key);
		}
	}
}
