using UnityEngine;

/// <summary>
/// The player level-up screen: the new level and what grew with it (AP, BP, card capacity and
/// points to spend), between two wings. A tap closes it.
/// </summary>
public class LevelUpAnimView : MonoBehaviour
{
	public UIEventListener.VoidDelegate onClickHandler;
	public UITexture LeftWing;
	public UITexture RightWing;
	public UILabel levelLabel;
	public UILabel APLabel;
	public UILabel BPLabel;
	public UILabel maxCardLabel;
	public UILabel pointsLabel;

	public void SetContent(PlayerInfo info)
	{
		LevelUpVO up = info.levelup ?? new LevelUpVO();
		levelLabel.text = info.level.ToString();
		APLabel.text = "+" + up.APChange;
		BPLabel.text = "+" + up.BPChange;
		maxCardLabel.text = "+" + up.maxCardChange;
		pointsLabel.text = "+" + up.pointsChange;
	}

	void OnClick()
	{
		if (onClickHandler != null)
		{
			onClickHandler(gameObject);
		}
	}
}
