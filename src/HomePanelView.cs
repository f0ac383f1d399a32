using UnityEngine;

/// <summary>
/// The home screen: the player's name, level, gold and gems, and the AP/BP bar.
/// </summary>
public class HomePanelView : MonoBehaviour
{
	public ABP aBP;
	public UILabel lb_name;
	public UILabel lb_level;
	public UILabel lb_gold;
	public UILabel lb_gems;

	/// <summary>
	/// The AP/BP bar is set only when player data arrives (UserInfoUpdateCommand), so its timers run on
	/// while other screens are shown.
	/// </summary>
	public void SetContent(PlayerInfo info)
	{
		lb_name.text = info.name;
		lb_level.text = info.level.ToString();
		lb_gold.text = info.gold.ToString();
		lb_gems.text = info.gems.ToString();
	}
}
