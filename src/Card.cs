using System;
using UnityEngine;

/// <summary>
/// A card front: art, border, clan and stars of one DeckItemVO. A tap raises clickHandler with the
/// card's data and, when TouchToOpenCardProfile is set, opens the card browser on it.
/// </summary>
public class Card : MonoBehaviour
{
	public enum CardSizeT
	{
		SIZE_126_126,
		SIZE_360_540,
		SIZE_640_960
	}

	public CardSizeT cardSize = CardSizeT.SIZE_360_540;
	public OTA_UITexture image;
	public EXT_UITiledSprite border;
	public UISprite clanSprite;
	public UILabel lb_level;
	public GameObject go_starlist;

	public DeckItemVO mData;
	public bool TouchToOpenCardProfile;

	public event EventHandler<SimpleEventArgs> clickHandler;

	/// <summary>
	/// size overrides the card's own size; bGray dims the art; onLoaded gets the art once it is set.
	/// </summary>
	public void SetContent(DeckItemVO vo, CardSizeT? size = null, bool bGray = false, bool bShowLevel = false, Action<Texture> onLoaded = null)
	{
		mData = vo;
		if (vo == null)
		{
			return;
		}
		CardSizeT s = size ?? cardSize;
		image.SetLatestCardRes(vo.imgID.ToString(), s, s == CardSizeT.SIZE_640_960 ? AssetPoolId.CARD_640 : (s == CardSizeT.SIZE_126_126 ? AssetPoolId.CARD_126 : AssetPoolId.DEFAULT));
		image.color = bGray ? Color.gray : Color.white;
		border.spriteName = s == CardSizeT.SIZE_126_126 ? BorderSpriteName.getSpriteByBorderType1(vo.borderType) : BorderSpriteName.getSpriteByBorderType2(vo.borderType);
		switch (vo.clan)
		{
		case 1:
			clanSprite.spriteName = "card_border_clan_camelot";
			break;
		case 2:
			clanSprite.spriteName = "card_border_clan_druid";
			break;
		case 3:
			clanSprite.spriteName = "card_border_clan_boss";
			break;
		}
		lb_level.gameObject.SetActive(bShowLevel);
		lb_level.text = DataStr.getString("common.card.lv", vo.level);
		int i = 0;
		foreach (Transform star in go_starlist.transform)
		{
			star.gameObject.SetActive(i++ < vo.star);
		}
		if (onLoaded != null)
		{
			onLoaded(image.mainTexture);
		}
	}

	/// <summary>
	/// Shows the small icon of a card known only by its id, as the card table defines it.
	/// </summary>
	public void setSmallCardId(int cardId, bool hideStars)
	{
		DeckItemVO vo = GDSProxy.Instance.gds_GetDeckItemVO(cardId);
		if (vo == null)
		{
			vo = new DeckItemVO();
			vo.id = vo.imgID = cardId;
		}
		SetContent(vo, CardSizeT.SIZE_126_126);
		go_starlist.SetActive(!hideStars);
	}

	void OnClick()
	{
		if (clickHandler != null)
		{
			clickHandler(this, new SimpleEventArgs(mData));
		}
		if (TouchToOpenCardProfile && mData != null)
		{
			ApplicationFacade.Instance.SendNotification("showCardBrowser", mData);
		}
	}
}
