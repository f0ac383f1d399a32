/*
 * Shows one card at 640x960: the border comes from borderType, the image comes from SetCardRes
 * with the OTA version (defaulting to "0"), and the faction sprite comes from clan.
 */
using UnityEngine;

public class CardSimple : MonoBehaviour
{
	// card image: resolution 640*960
	public OTA_UITexture image;

	public UISprite faction;

	public EXT_UITiledSprite border;
	
	public void SetContent( DeckItemVO data )
	{
		// Null data returns before anything is touched.
		if (data != null)
        {
			border.spriteName = BorderSpriteName.getSpriteByBorderType2(data.borderType);
        }
		else
		{
			return;
		}
        
		int ver = GDSProxy.Instance.GetOTAResVersion(data.imgID.ToString(), "0");
		image.SetCardRes(data.imgID.ToString(), Card.CardSizeT.SIZE_640_960, ver, AssetPoolId.CARD_640);
		
		// A clan other than 1, 2 or 3 leaves the previous sprite name in place.
		switch(data.clan)
		{
		case(1): 
			faction.spriteName = "card_border_clan_camelot";
			break;
		case(2): 
			faction.spriteName = "card_border_clan_druid";
			break;
		case(3): 
			faction.spriteName = "card_border_clan_boss";
			break;
		}
		faction.MakePixelPerfect();
	}
}
