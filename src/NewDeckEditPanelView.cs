using UnityEngine;

/// <summary>
/// The new deck editor: the editor with a tab per squad (DeckCheckBox); a tap on an open tab shows
/// its squad.
/// </summary>
public class NewDeckEditPanelView : MonoBehaviour
{
	public DeckEditPanelView editor;
	public DeckCheckBox[] squadTabs;

	void Awake()
	{
		foreach (DeckCheckBox tab in squadTabs)
		{
			tab.ClickHandler += OnSquadTabClick;
		}
	}

	void OnSquadTabClick(object sender, SimpleEventArgs args)
	{
		editor.SetEditor((int)args.data);
		editor.GetOut();
		foreach (DeckCheckBox tab in squadTabs)
		{
			tab.show();
		}
	}
}
