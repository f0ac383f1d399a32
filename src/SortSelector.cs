using System;
using UnityEngine;

/// <summary>
/// The sort menu of a card page: Toggle shows or hides its options; a tap on option button i
/// hides them and raises optionSlectedHandler with options[i].
/// </summary>
public class SortSelector : MonoBehaviour
{
	public GameObject optionPanel;
	public GameObject[] optionButtons;
	public SortOptionCfg[] options;

	public event EventHandler<SimpleEventArgs> optionSlectedHandler;

	void Awake()
	{
		for (int i = 0; i < optionButtons.Length; i++)
		{
			UIEventListener listener = UIEventListener.Get(optionButtons[i]);
			listener.parameter = options[i];
			listener.onClick = OnOptionClick;
		}
	}

	public void Toggle()
	{
		optionPanel.SetActive(!optionPanel.activeSelf);
	}

	void OnOptionClick(GameObject go)
	{
		optionPanel.SetActive(false);
		if (optionSlectedHandler != null)
		{
			optionSlectedHandler(this, new SimpleEventArgs(UIEventListener.Get(go).parameter));
		}
	}
}
