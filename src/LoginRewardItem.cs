/*
 * Renders one day's tile in the login reward strip. SetContent stores the day's bonus and today's
 * number, styles the tile by comparing the two, then shows either the first reward card or an icon
 * for the first extra item. A click arriving through an optional UIClicker on the same object
 * opens the card browser for the first reward card, if there is one.
 */
using UnityEngine;

public class LoginRewardItem : MonoBehaviour
{
	public delegate void CardClickEvent(DeckItemVO card);
	public event CardClickEvent cardClickHandler;

	public Card cardItem;
	public UITexture getBonusCheckMask;
	public EXT_UITiledSprite goldenRing;
	public EXT_UITiledSprite getBonusCheck;
	public UILabel todayLabel;
	public UILabel curDayLabel; 
	public UILabel qnyLabel;
	public EXT_UITexture itemIcon;

	private int curDay;
	private int toDay;

	private DailyBonusVO bonusVO;

	// Use this for initialization
	void Start () 
	{
		if(gameObject.GetComponent<UIClicker>() != null)
		{
			gameObject.GetComponent<UIClicker>().singleClickHandler += OnCardClick;
		}
	}

	void SetCheckMask()
	{
		// set check mask material
		Shader shad = Shader.Find("Unlit/Transparent Colored");
		// A fresh material is created on every call, so each tile's mask is tinted on its own;
		// the one before is destroyed.
		Destroy(getBonusCheckMask.material);
		getBonusCheckMask.material = new Material(shad);
		// Dark grey tint at about 71% opacity (180/255).
		getBonusCheckMask.color = new Color (0.1f, 0.1f, 0.1f, 180.0f / 255.0f);
	}

	// Update is called once per frame
	void Update () 
	{
	}

	public void SetContent(DailyBonusVO vo, int today)
	{
		// save vo
		bonusVO = vo;

		curDay = vo.day;
		toDay = today;

		//activate card
		ActivateCard ();

		// A card reward wins over an extra item. The quantity label is written only above 1, so
		// qny 3 shows "X 3" and qny 1 leaves the label as it was.
		if(vo.reward != null && vo.reward.card != null && vo.reward.card.Length > 0)
		{
			cardItem.SetContent(vo.reward.card[0], null, false, false, null);
			if(vo.qny > 1)
			{
				qnyLabel.text = "X " + vo.qny;
			}
		}
		else if(vo.reward != null && vo.reward.extra != null && vo.reward.extra.Length > 0)
		{
			// hide card
			cardItem.gameObject.SetActive (false);

			// show qny
			LoginRewardVO cVO = new LoginRewardVO();
			cVO.setValue(vo.reward.extra[0].type, vo.reward.extra[0].subtype, vo.reward.extra[0].count);
			cVO.fixData();
			itemIcon.setTexturePath(cVO.fix_icon, false);
			if(cVO.count > 1)
			{
				qnyLabel.text = "X " + cVO.count;
			}
		}

	}

	public void ActivateCard()
	{
		// With today 3, days 1 and 2 get the mask and check, day 3 gets the today label and golden
		// ring, and days 4 onward show only their number.
		todayLabel.gameObject.SetActive (curDay == toDay);
		curDayLabel.text = curDay.ToString ();
		curDayLabel.gameObject.SetActive (curDay != toDay);

		goldenRing.gameObject.SetActive (curDay == toDay);
		getBonusCheckMask.gameObject.SetActive (curDay < toDay);
		SetCheckMask();

		getBonusCheck.gameObject.SetActive (curDay < toDay);
	}

	public void OnCardClick(object sender, System.EventArgs args)
	{
		if(bonusVO != null 
		   && bonusVO.reward != null 
		   && bonusVO.reward.card != null && bonusVO.reward.card.Length > 0 && bonusVO.reward.card[0] != null)
		{
			ApplicationFacade.Instance.SendNotification("showCardBrowser", bonusVO.reward.card[0]);
		}
	}
}
