using UnityEngine;

/// <summary>
/// The screen where the player spends the points won by levelling up (PlayerInfo.points); shown as
/// "module_points_dispatch" and as the popup "module_points_dispatch_popup". A tap closes it.
/// </summary>
public class PointDispatchView : MonoBehaviour
{
	public UILabel pointsLabel;
	public UIEventListener.VoidDelegate onClickHandler;

	public void SetContent(PlayerInfo info)
	{
		pointsLabel.text = info.points.ToString();
	}

	void OnClick()
	{
		if (onClickHandler != null)
		{
			onClickHandler(gameObject);
		}
	}
}
