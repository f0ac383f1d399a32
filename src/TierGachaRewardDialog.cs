/*
 * Fills a grid with one CommonReward per reward and shows or hides itself together with a screen
 * mask. The close button, wired once in Awake, hides it before closeCallback runs.
 */
using UnityEngine;

/// <summary>
/// A popup listing rewards; a score grade of 0 or more is shown above them. Closing hides it and
/// runs closeCallback.
/// </summary>
[RequireComponent(typeof(ScreenAdapter))]
public class TierGachaRewardDialog : MonoBehaviour
{
	public UIGrid grid;
	public CommonReward rewardPrefab;
	public UILabel gradeLabel;
	public GameObject closeButton;
	public System.Action closeCallback;

	void Awake()
	{
		// UIEventListener.Get adds the listener if the button lacks one; assigning onClick
		// replaces any handler set before.
		UIEventListener.Get(closeButton).onClick = OnCloseClick;
	}

	public void setRewards(QuestRewardNewVO[] rewards, int scoreGrade, int eventItemId)
	{
		// Old entries are removed first, so each call shows only the rewards passed in.
		PrivetorUtilities.Utils.clearAllChild(grid.transform);
		foreach (QuestRewardNewVO r in rewards)
		{
			CommonReward cr = Instantiate(rewardPrefab) as CommonReward;
			// Setting the parent keeps the world transform, so scale and position are reset to put
			// each entry at the grid's origin at unit scale before layout.
			cr.transform.parent = grid.transform;
			cr.transform.localScale = Vector3.one;
			cr.transform.localPosition = Vector3.zero;
			cr.SetContent(r);
		}
		// The grid lays its children out on its next update, not at once.
		grid.repositionNow = true;
		// A negative grade, such as -1, hides the label; its text is still set.
		gradeLabel.gameObject.SetActive(scoreGrade >= 0);
		gradeLabel.text = scoreGrade.ToString();
	}

	public void show(bool bShow)
	{
		gameObject.SetActive(bShow);
		MainContainer.ShowScreenMask(bShow, false, false, null, null, 0.6f);
	}

	void OnCloseClick(GameObject go)
	{
		show(false);
		if (closeCallback != null)
		{
			closeCallback();
		}
	}
}
