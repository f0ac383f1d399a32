using UnityEngine;

/// <summary>
/// The victory or defeat banner shown over a battle when it ends.
/// </summary>
public class ShowBattleResult : MonoBehaviour
{
	public GameObject go_victory;
	public GameObject go_defeat;

	public void SetContent(bool victory)
	{
		gameObject.SetActive(true);
		go_victory.SetActive(victory);
		go_defeat.SetActive(!victory);
	}

	public void Close()
	{
		go_victory.SetActive(false);
		go_defeat.SetActive(false);
	}
}
