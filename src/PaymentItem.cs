/*
 * Shows one purchasable gem package in the payment list. SetContents fills the labels from a
 * payout entry and takes the icon name from the last dot-separated part of the product id. Cost
 * stays blank until UpdatePrice attaches the store product and shows its formatted price. A click
 * passes the item itself to onGemsItemClick.
 */
using System;
using UnityEngine;
using PrivetorLab.KPay;
using PrivetorUtilities;

public class PaymentItem : MonoBehaviour
{
	public UILabel gems;

	public UITexture gemsIcon;

	public UILabel cost;

	public UISprite light;

	public UILabel guildPoint;

	public UILabel special;

	public UISprite specialbg;

	public UISprite sp;

	public PaymentItem.clickDelegate onGemsItemClick;

	public KPayProduct storeData;

	public PayoutVO.Payout payoutData;

	public delegate void clickDelegate(PaymentItem item);

	private void Awake()
	{
	}

	private void Start()
	{
		UIEventListener.Get(this.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnButtonClick);
	}

	public void SetContents(PayoutVO.Payout payout)
	{
		// The guild point label is cleared first, so a payout without gift points shows nothing.
		Utils.SetLabel(this.guildPoint, string.Empty);
		this.payoutData = payout;
		if (payout.guildGiftPoint > 0)
		{
			string text = DataStr.getString("guild.gift.getPoints", new object[]
			{
				payout.guildGiftPoint
			});
			Utils.SetLabel(this.guildPoint, text);
		}
		this.gems.text = payout.currency.ToString();
		Utils.SetLabel(this.cost, string.Empty);
		string[] idParts = payout.itunes_productid.Split(new char[]
		{
			'.'
		});
		// Example: "a.b.gems100" splits into three parts and loads "Payment/gems100"; an id
		// without a dot gets no icon.
		if (idParts.Length > 1)
		{
			string iconName = idParts[idParts.Length - 1];
			Utils.SetTexture(this.gemsIcon, "Payment/" + iconName, false, false);
		}
		if (!string.IsNullOrEmpty(payout.special))
		{
			this.specialbg.gameObject.SetActive(true);
			this.special.gameObject.SetActive(true);
			Utils.SetLabel(this.special, payout.special);
		}
	}

	/// <summary>
	/// Unloads the icon texture; the list owner calls this before destroying the item.
	/// </summary>
	public void Clean()
	{
		if (this.gemsIcon != null)
		{
			TextureHelper.UnloadTexture(this.gemsIcon);
		}
	}

	public void UpdatePrice(KPayProduct product)
	{
		this.storeData = product;
		Utils.SetLabel(this.cost, product.formattedPrice);
	}

	public void OnButtonClick(GameObject go)
	{
		if (this.onGemsItemClick != null)
		{
			this.onGemsItemClick(this);
		}
	}

	public void SetActive(bool bActive)
	{
	}
}
