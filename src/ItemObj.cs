using UnityEngine;
using PrivetorUtilities;

/// <summary>
/// One reward item: its icon and, above one, its count.
/// </summary>
public class ItemObj : MonoBehaviour
{
	public UITexture image;
	public UILabel count;

	public void SetContent(RewardBaseVO vo)
	{
		Utils.SetTexture(image, vo.fix_icon, false, false);
		Utils.SetLabel(count, vo.count > 1 ? "X " + vo.count : string.Empty);
	}

	public void Clean()
	{
		TextureHelper.UnloadTexture(image);
	}
}
