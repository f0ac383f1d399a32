/*
 * Shows one gacha entry in the gacha list and turns clicks on its button and image into purchase,
 * payment or navigation actions. Awake wires the click listeners and records the reward
 * container's starting x and width, which SetContent later uses to centre the tier rewards.
 * SetContent fills the labels and simulates repeated pulls against the player's resources to build
 * a per-currency cost table. It passes that table to SetCostInfo, which draws up to two cost slots
 * and remembers the last pay type shown. The canDo and openPayment flags and currentPayType set
 * along the way decide what OnButtonClickCallBack does on the next click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using PrivetorUtilities;

public class GachaItemView : MonoBehaviour
{
	public OnGachaClick clickHandler;
	public GachaItemVO data;

	public UISprite[] costIcon;
	public UILabel[] costAmount;
	public UISprite[] stars;

	public OTA_UITexture adsPic;
	public UISprite adsMark1;
	public UISprite adsMark2;

	public EXT_UITexture textureIcon;
	public UILabel name;
	public UILabel desc;
	public UILabel starDesc;

	public GameObject tierLeft;
	public GameObject tierRight;

	public UILabel tierLabel;
	public UILabel tierCardName;

	public UILabel tierDropRateUp;
	public UILabel tierDropRateDown;
	public UILabel tierDesc;

	public GameObject rewardsContainer;
	public ExtraReward[] tierRewards;



	public CountDown tierCountDown;

	public GameObject imageClicker;

	public GameObject extraRewardLabel;

	public GameObject button;

	public GameObject targetGachaObj;
	public Card targetCard;
	public UILabel targetDescLabel1;
	public UILabel targetDescLabel2;
	public UILabel targetDescLabel3;
	public GameObject changeButton;
	public GameObject targetButton;

	/// <summary>
	/// Set when a shortfall falls on gems; the button then opens payment instead of starting a
	/// draw.
	/// </summary>
	bool openPayment = false;

	/// <summary>
	/// Cleared when a currency other than gems falls short; the button then offers a way to get
	/// that currency instead of drawing.
	/// </summary>
	bool canDo = false;

	/// <summary>
	/// Starting x and full width of the reward container, both captured in Awake before SetContent
	/// starts moving the container.
	/// </summary>
	float initRewardContainerX;

	float borderLength;

	/// <summary>
	/// Lower-cased type of the last cost drawn by SetCostInfo, read by OnButtonClickCallBack when
	/// canDo is false.
	/// </summary>
	string currentPayType;

	/// <summary>
	/// Invoked without a null check on button and image clicks, so setDoNotResetPositionAction must
	/// run before any click.
	/// </summary>
	Action doNotResetPositionAction;
	void Awake()
	{
		UIEventListener.Get(button).onClick = OnButtonClickCallBack;
		UIEventListener.Get (imageClicker).onClick = onEventImageClick;
		UIEventListener.Get (targetButton).onClick = onTargetGachaClick;
		UIEventListener.Get (changeButton).onClick = onTargetGachaClick;
		// Read once here so every SetContent call offsets from the same base instead of adding to
		// an earlier shift.
		initRewardContainerX = rewardsContainer.transform.localPosition.x;
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(rewardsContainer.transform);
		borderLength = bounds.size.x;
		UIEventListener.Get (targetCard.gameObject).onClick = showCardClick;
	}

	void OnDisable()
	{
		// Releases the item-cost icon that SetCostInfo may have loaded into this texture.
		TextureHelper.UnloadTexture(textureIcon);
	}

	void onTargetGachaClick(GameObject go)
	{
		GachaProxy gp = (ApplicationFacade.Instance.RetrieveProxy("GachaProxy") as GachaProxy);
		gp.GetTargetGacha (data);
	}

	public void setDoNotResetPositionAction(Action action)
	{
		doNotResetPositionAction = action;
		// Also handed to each tier reward, so clicking a reward has the same effect as clicking
		// the button or image.
		foreach(ExtraReward extraReward in tierRewards)
		{
			extraReward.clickCallBack = doNotResetPositionAction;
		}
	}

	public void SetContent(GachaItemVO vo)
	{
		if(vo == null)
			return;

		data = vo;
		
		string pic = string.Empty;
		openPayment = false;
		canDo = true;
		// The three built-in ids take name and description from localized strings and fall back to
		// the id as picture name. All other entries use the server text and picture as given.
		if(vo.gachaId == "1" || vo.gachaId == "2" || vo.gachaId == "3")
		{
			name.text = DataStr.getString("gacha.name." + vo.gachaId);
			desc.text = DataStr.getString("gacha.desc." + vo.gachaId);

			if (string.IsNullOrEmpty(vo.pic))
			{
				pic = vo.gachaId;
			}
			else
			{
				pic = vo.pic;
			}
		}
		else
		{
			name.text = vo.name;
			desc.text = vo.desc;
			pic = vo.pic;
		}
		if(data.isTireSommon)
		{
			desc.gameObject.SetActive(false);

			tierLeft.SetActive(true);
			tierRight.SetActive(true);

			tierLabel.text = data.tierStr;
			tierCardName.text = data.tierCardName;

			tierDropRateUp.text = data.tierDropRateStrUp;
			tierDesc.text = data.desc;

			tierCountDown.CountDownSecond = data.tierCountDown;

			if(data.tierRewards == null || data.tierRewards.Length == 0)
			{
				extraRewardLabel.SetActive(false);
			}
			else
			{
				extraRewardLabel.SetActive(true);
				// Centres fewer than four rewards by shifting an eighth of the width per missing
				// slot. With 2 rewards and a 400-wide container the shift is (4-2)*50 = 100.
				rewardsContainer.transform.localPosition = new Vector3(initRewardContainerX + (4 - data.tierRewards.Length) * (borderLength/8f), rewardsContainer.transform.localPosition.y, rewardsContainer.transform.localPosition.z);
			}

			// Exactly four slots are walked, so tierRewards must hold at least four entries; slots
			// beyond the data are hidden.
			for(int i = 0; i < 4; i++)
			{
				if(data.tierRewards != null)
				{
					if(i < data.tierRewards.Length)
					{
						tierRewards[i].gameObject.SetActive(true);
						tierRewards[i].reward.SetContentCustomly(data.tierRewards[i], true, false, true);
					}
					else
					{
						tierRewards[i].gameObject.SetActive(false);
					}

				}else{
					tierRewards[i].gameObject.SetActive(false);
				}
				
			}
			
		}
		else
		{
			desc.gameObject.SetActive(true);
			tierLeft.SetActive(false);
			tierRight.SetActive(false);
		}

		// The picture is requested only while this object is active in the hierarchy.
		if (this.gameObject.activeInHierarchy)
		{

			adsPic.SetGachaRes("gacha_" + pic, true);
		}

		// keepTimes holds a flag and a count, e.g. "1,10" means auto-keep on with up to 10 pulls.
		// Both parts must be present, and the count must parse as an integer.
		string[] keepTimesSplit = data.keepTimes.Split(new char[]{','});
		bool autoKeep = keepTimesSplit[0] == "1";
		int keepTimes = int.Parse(keepTimesSplit[1]);
		
		int costSum = 0;

		Dictionary<string, int[]> costs = new Dictionary<string, int[]>();

		PlayerInfoProxy playerInfo = ApplicationFacade.Instance.RetrieveProxy("PlayerInfoProxy") as PlayerInfoProxy;

		// Simulates each pull in turn, charging the first cost option that the running total can
		// still afford. In each table entry, index 0 is the total charged and index 1 the
		// shortfall.
		for(int i = 0; i < keepTimes; i++)
		{
			bool passAffordable = false;

			for(int j = 0; j < data.cost.Length; j++)
			{
				GachaCostVO gachaCost = data.cost[j];

				int costCount = int.Parse(gachaCost.costCount);
				int resourceCount = playerInfo.GetResourceByName(gachaCost.costType);

				if(!costs.ContainsKey(gachaCost.costType))
				{
					costs.Add(gachaCost.costType, new int[2]);
				}

				// Includes what earlier pulls have already charged to this currency.
				int costWithHistory = costs[gachaCost.costType][0] + costCount;

				if(costWithHistory <= resourceCount)
				{
					passAffordable = true;
					costs[gachaCost.costType][0] += costCount;
					costSum += 1;
					break;
				}
				else if(j == data.cost.Length - 1)
				{
					// Reached only on the last option when no option was affordable. Without
					// auto-keep the pull is charged anyway; with auto-keep it is charged only if
					// no pull was charged yet, so at least one price is shown.
					if( ! autoKeep || (autoKeep && costSum == 0))
					{
						costs[gachaCost.costType][0] += costCount;
						// This sets the shortfall to costWithHistory minus resourceCount. With
						// gems at 100 a pull, 250 owned and 10 pulls, the total is 1000 and the
						// shortfall 750.
						costs[gachaCost.costType][1] += costWithHistory - resourceCount - costs[gachaCost.costType][1];
						costSum += 1;

						if(gachaCost.costType.ToLower() == "gems")
						{
							openPayment = true;
						}
						else
						{
							canDo = false;
						}
					}
				}
				
			}

			// With auto-keep, simulation stops at the first unaffordable pull. In the example
			// above the total stays at 200 with no shortfall.
			if(!passAffordable && autoKeep)
			{
				break;
			}
		}

		SetCostInfo(costs);

		
		// The star count uses the magnitude. The sign only picks the description: zero or negative
		// takes the second text.
		int starCount = Math.Abs(vo.stars);

		for(int i = 0; i < stars.Length; i++)
		{
			stars[i].gameObject.SetActive(i < starCount);
		}

		if (vo.stars > 0)
		{
			starDesc.text = DataStr.getString("gacha.starsDesc");
		} else {
			starDesc.text = DataStr.getString("gacha.starsDesc2");
		}

		// Target picking is shown only for targetable entries, and only once the tutorial
		// tap-anywhere stage is complete.
		if (data.targetable && FTEProxy.IsStageComplete(FTEProxy.PHASE_TAP_ANYWHERE)) {
			// With no target chosen only the prompt label shows; a chosen target shows its card,
			// the change button and the rate multiplier.
			if (data.targetCardVO == null) {
				targetCard.gameObject.SetActive(false);
				changeButton.SetActive(false);
				targetDescLabel1.gameObject.SetActive(true);
				targetDescLabel2.gameObject.SetActive(false);
				targetDescLabel3.gameObject.SetActive(false);
			} else {
				targetCard.gameObject.SetActive(true);
				targetCard.SetContent (data.targetCardVO, null, false, false, null);
				changeButton.SetActive(true);
				targetDescLabel1.gameObject.SetActive(false);
				targetDescLabel2.gameObject.SetActive(true);
				targetDescLabel3.gameObject.SetActive(true);
				Utils.SetLabel(targetDescLabel3, "x " + data.addRate);
			}
			targetGachaObj.SetActive (true);
			if (data.isTireSommon)
			{
				targetGachaObj.transform.localPosition = new Vector3(-92,-48,-10);
				targetDescLabel1.lineWidth = 280;
			}
			else
			{
				targetGachaObj.transform.localPosition = new Vector3(-87,-74,-10);
				targetDescLabel1.lineWidth = 320;
			}
		} else {
			targetGachaObj.SetActive(false);
		}
	}

	void showCardClick(GameObject go)
	{
		if (data.targetCardVO != null) {
			ApplicationFacade.Instance.SendNotification ("showCardBrowser", data.targetCardVO);
		}
	}

	/// <summary>
	/// Resets both slots, the item texture and the button, then draws each currency whose total is
	/// above zero. The slot index advances for every key, zero totals included, so each key keeps
	/// the slot matching its position in the table. Red text marks a shortfall.
	/// </summary>
	public void SetCostInfo(Dictionary<string, int[]> costs)
	{
		SetCostItem(0, false);
		SetCostItem(1, false);
		textureIcon.gameObject.SetActive(false);
		int i = 0;
		button.GetComponent<UIImageButton>().isEnabled = true;
		foreach(string costType in costs.Keys)
		{
			if(costs[costType][0] > 0)
			{
				switch(costType.ToLower())
				{
				case "friendpoint":
					SetCostItem(i, true, "common_icon_fp", costs[costType][0], costs[costType][1] == 0);
					currentPayType = costType.ToLower();
					break;
				case "gems":
					SetCostItem(i, true, "common_icon_gems", costs[costType][0], costs[costType][1] == 0);
					currentPayType = costType.ToLower();
					break;
				}
				
				// Item costs other than item:4 show their icon through the shared texture rather
				// than the slot sprite, which stays hidden from the reset above.
				if (costType.IndexOf("item:") == 0)
				{
					if (costType == "item:4")
					{
						SetCostItem(i, true, "common_icon_summon_stone", costs[costType][0], costs[costType][1] == 0);
						currentPayType = costType.ToLower();
					}
					else
					{
						int itemId = int.Parse(costType.Split(new char[]{':'})[1]);
						
						RewardBaseVO r = new RewardBaseVO();
						r.type = (int)RewardType.MATERIALS;
						r.subtype = itemId;
						r.fixData();
						
						textureIconPath = r.fix_icon;
						
						textureIcon.gameObject.SetActive(true);
						
						textureIcon.setTexturePath(textureIconPath, false);
						
						costAmount[i].gameObject.SetActive(true);
						costAmount[i].text = costs[costType][0].ToString();


						
						if(costs[costType][1] == 0){
							costAmount[i].color = Color.white;
						}
						else
						{
							costAmount[i].color = Color.red;
						}

						currentPayType = costType.ToLower();

						// Paying with item:105 also needs VIP time left; without it the button is
						// disabled.
						if(costType == "item:105")
						{
							PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
							if(playerInfo.VIPLeftSecs <= 0)
							{
								button.GetComponent<UIImageButton>().isEnabled = false;
							}
						}
					}					
				}
				
			}
			
			i++;
		}
	}

	
	private string textureIconPath;

	/// <summary>
	/// Hiding a slot leaves its old sprite and text in place; only show set to true rewrites them.
	/// </summary>
	public void SetCostItem(int index, bool show, string spriteName = "", int count = 0, bool bEnough = true)
	{
		costIcon[index].gameObject.SetActive(show);
		costAmount[index].gameObject.SetActive(show);

		if(show)
		{
			costIcon[index].spriteName = spriteName;
			costIcon[index].MakePixelPerfect();
			costAmount[index].text = count.ToString();

			if(bEnough){
				costAmount[index].color = Color.white;
			}
			else
			{
				costAmount[index].color = Color.red;
			}
		}
	}

	/// <summary>
	/// Opens the event center on this tier's entry and marks the gacha module as the place the
	/// pop-up returns to.
	/// </summary>
	public void onEventImageClick(GameObject obj){
		doNotResetPositionAction();
		EventCenterProxy proxy = ApplicationFacade.Instance.RetrieveProxy ("EventCenterProxy") as EventCenterProxy;
		proxy.popUpParentModule = "module_gacha";
		ApplicationFacade.Instance.SendNotification ("open_moduld_with_parameter", new OpenModuleWithParameterVO( "module_event_center", "ProcessGacha_" + data.tierId));
	}

    public void OnButtonClickCallBack(GameObject obj)
    { 
		doNotResetPositionAction();

        // When canDo is false, currentPayType picks how to offer the missing currency. Otherwise a
        // gem shortfall opens payment, and an affordable pull goes to clickHandler.
        if (!canDo)
        {
            if (currentPayType.IndexOf("item:") == 0)
            {
                if (currentPayType == "item:4")
                {
                    // The item:4 cost is bought through the multi-item purchase of the summon gem,
                    // starting at a quantity of 1.
                    BuyMultiItemMessageVO bvo = new BuyMultiItemMessageVO((int)ItemID.SUMMON_GEM, 1);
                    ApplicationFacade.Instance.SendNotification("show_buy_multi_item", bvo);
                }
                else
                {
                    int itemId = int.Parse(currentPayType.Split(new char[] { ':' })[1]);
                    ItemProxy ip = ApplicationFacade.Instance.RetrieveProxy("ItemProxy") as ItemProxy;
                    string itemName = DataStr.getString("item.name." + itemId);
                    ConfirmationVO cvo = new ConfirmationVO(DataStr.getString("error.10152", itemName), string.Empty, ConfirmationVO.BUTTON_OK_CANCEL);
                    ApplicationFacade.Instance.SendNotification("showConfirmation", cvo);
                }
            }
            else if (currentPayType == "friendpoint")
            {
                ConfirmationVO cvo = new ConfirmationVO(DataStr.getString("playerInfo.friendPoint.confirmation"), string.Empty, ConfirmationVO.BUTTON_OK_CANCEL);
                ApplicationFacade.Instance.SendNotification("showConfirmation", cvo);
            }
        }
        else
        {
            if (openPayment)
            {
                PaymentProxy pp = ApplicationFacade.Instance.RetrieveProxy("PaymentProxy") as PaymentProxy;
                pp.Payouts();
            }
            else
            {
                if (clickHandler != null)
                {
                    clickHandler(data);
                }
            }
        }
    }

	public delegate void OnGachaClick(GachaItemVO gacha);
}
