using UnityEngine;

/// <summary>
/// The VIP screen's buy tab: the VIP packs on sale.
/// </summary>
public class VIPSwitchTabItem_Buy : MonoBehaviour
{
	public VIPPacksContent PacksContent;

	public void SetContent(VIPPacksVO packs)
	{
		PacksContent.SetContent(packs.items);
	}
}
