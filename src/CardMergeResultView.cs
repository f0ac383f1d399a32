/*
 * Fills the enhancement result screen with before and after level, HP and attack, plus an
 * experience bar. Awake creates the card display under the left panel, so SetContent only works
 * after Awake has run. With the VIP feature on, a VIP tip is shown and the content below it is
 * placed at y 0. With the feature off, the tip is hidden and that content moves up to y 100.
 */
using UnityEngine;
using System;

public class CardMergeResultView : MonoBehaviour
{
	public UIPanel leftPanel;
	public Card cardPrefab;
	private Card card;

	public UILabel originLevel;
	public UILabel finalLevel;
	public UILabel maxLevel;
	public UILabel originLife;
	public UILabel finalLife;
	public UILabel originAttack;
	public UILabel finalAttack;
	public UISlider expBar;

	public UITexture bg;

	public EnhanceResultVO data;

	public UILabel VIPTips;
	public GameObject VIPInfo;
	// VIPInfo is above of ContentUnderVIPInfo always
	// if VIPInfo is not show, move all ContentUnderVIPInfo 's child to upper.
	public GameObject ContentUnderVIPInfo;

	public event EventHandler<EventArgs> clickHandler;

	public void  Awake()
	{
		// Fixed placement of the created card inside the left panel.
		card = Instantiate(cardPrefab) as Card;
		card.transform.parent = leftPanel.transform;
		card.transform.localPosition = new Vector3(200, -330, 0);
		card.transform.localScale = new Vector3(1, 1, 1);
	}

	public void SetContent(EnhanceResultVO vo)
	{
		//store the value
		data = vo;

		DeckItemVO oldCard = data.oldCard;
		DeckItemVO newCard = data.newCard;

		card.SetContent(newCard);

		originLevel.text = oldCard.level.ToString();
		finalLevel.text = newCard.level.ToString();

		originLife.text = oldCard.HP.ToString();
		finalLife.text = newCard.HP.ToString();

		originAttack.text = oldCard.ATK.ToString();
		finalAttack.text = newCard.ATK.ToString();

		// The bar shows the fraction of the level's experience already earned, so an exp of 30 out
		// of an EXP of 120 gives 0.25.
		expBar.sliderValue = (float)newCard.exp / (float)newCard.EXP;

		if (ApplicationVO.IsFeatureOn(ApplicationVO.FEATURE_VIP))
		{
			VIPInfo.SetActive(true);

			PlayerInfoProxy proxy = ApplicationFacade.Instance.RetrieveProxy("PlayerInfoProxy") as PlayerInfoProxy;
			PlayerInfo player = proxy.data;
			VIPTips.text = MergeProxy.getVipEnhanceTip(player.VIPLV, true, vo.EXPByVIP);

			Vector3 tmp = ContentUnderVIPInfo.transform.localPosition;
			tmp.y = 0;
			ContentUnderVIPInfo.transform.localPosition = tmp;
		}
		else
		{
			VIPInfo.SetActive(false);

			Vector3 tmp = ContentUnderVIPInfo.transform.localPosition;
			tmp.y = 100;
			ContentUnderVIPInfo.transform.localPosition = tmp;
		}
	}

	public void OnHomeClick()
	{
		ApplicationFacade.Instance.SendNotification("menu_option_go_home");
	}

	void OnClick()
	{
		// The mediator subscribes in its constructor, so this click reaches its onClose method.
		clickHandler(this, new EventArgs());
	}
}
