/*
 * Fills one combo row of a card browser list. setContent writes the combo's name, effect text and
 * icon, rebuilds one small card per deck item under cardList, then sizes the background to the
 * content. The cards it creates are kept in the cards list so the next setContent call can destroy
 * them first. Each card's click goes through OnCardClick to the nearest CardBrowser parent, along
 * with that card's id.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardComboListItem : MonoBehaviour {

	public UISlicedSprite sp_bg;
	public UITexture comboIcon;
	public UILabel comboName;
	public UILabel comboEffect;
	public Card cardPrefab;
	public GameObject cardList;
	private List<Card> cards = new List<Card> ();
	public CardComboListItem() {
	}

	public void setContent(ComboItemVO combo) {
		HDebug.Log("Combo is is " + combo.skill + "\n");
		comboName.text = DataStr.getString("skill.name." + combo.skill.ToString());
		PrivetorUtilities.Utils.SetLabel(comboEffect, DataStr.getString("skill.effect." + combo.skill.ToString()));
		Texture2D comboTexture = TextureManager.Instance.GetCombo(combo.skill.ToString());
		Shader shader = Shader.Find("Unlit/Transparent Colored");
		// The previous material is destroyed before a new one is assigned, so repeated setContent
		// calls replace the icon material instead of piling up new ones.
		Destroy(comboIcon.material);
		comboIcon.material = new Material(shader);
		comboIcon.material.mainTexture = comboTexture;
		comboIcon.pivot = UIWidget.Pivot.Center;

		// Old cards are removed first so the row never carries cards from an earlier combo.
		foreach(var card in this.cards) {
			DestroyObject(card.gameObject);
		}
		cards.Clear();
		foreach(var card in combo.deckItems) {
			Card cardFront = Instantiate(this.cardPrefab) as Card;
			cards.Add(cardFront);
			cardFront.transform.parent = cardList.transform;
			// Every card is placed at cardList's local origin; this code gives them no offset of
			// its own.
			cardFront.transform.localPosition = new Vector3(0,0,0);
			cardFront.transform.localScale = new Vector3(0.45f,0.45f,1.0f);
			cardFront.clickHandler += OnCardClick;
			// The 126x126 collider is in the card's own units, before the 0.45 scale, and lets
			// NGUI deliver clicks to the card; UIDragPanelContents passes drags on the card to the
			// scrolling panel.
			BoxCollider boxCollider = cardFront.gameObject.AddComponent<BoxCollider>();
			boxCollider.size = new Vector3(126,126,1);
			cardFront.gameObject.AddComponent<UIDragPanelContents>();
			cardFront.go_starlist.SetActive(false);
			cardFront.SetContent(card, null); 
			var picture = cardFront.GetComponentInChildren<UITexture>();
			if(picture != null)
			{
				picture.depth = 10;
			}
		}
		//	manage the BG size:
		var bounds = NGUIMath.CalculateRelativeWidgetBounds(this.transform, this.transform);
		// Height never drops below 140 and width is fixed at 400: content 90 high gives 140,
		// content 220 high gives 220.
		float h = Mathf.Max(140, bounds.size.y);
		this.sp_bg.gameObject.transform.localScale = new Vector3(400,h,1);
	}

	/// <summary>
	/// If no CardBrowser is found among the parents, the click is ignored.
	/// </summary>
	public void OnCardClick(object sender, SimpleEventArgs args) {
		HDebug.Log("card is clicked\n");
		var card = sender as Card;
		var browser = NGUITools.FindInParents<CardBrowser> (gameObject);
		if(browser != null)
		{
			browser.OnComboCardClick(card.mData.id);
		}
	}
}
