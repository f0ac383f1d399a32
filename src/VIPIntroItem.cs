/*
 * Backs one entry in the VIP intro list. SetContent turns a level number into a rules entry (0), a
 * benefits entry (-1) or a VIP level entry (1 and up), and fills the icon, name, border and a
 * localization key. The key is resolved only when Description is read. A click highlights the item
 * and reports it to the VIPSwitchTabItem_Intro container passed to SetContent.
 */
using UnityEngine;

public class VIPIntroItem : MonoBehaviour 
{
	public UISprite Icon;
	public UISprite Edge;
	public UILabel Name;
	public GameObject Highlight;

	private string DescriptionKey;
	private int LV;
	public VIPGiftPackData giftData;
	
	public enum EItemType
	{
		Type_LVItem	= 0,
		Type_Benefit,
		Type_Rule,
	}
	private EItemType Type;
	private VIPSwitchTabItem_Intro ItemsContainer;
	
	void Start()
	{
		UIEventListener.Get(gameObject).onClick = new UIEventListener.VoidDelegate(OnItemSelected);
	}
	
	void OnItemSelected(GameObject obj)
	{
		OnSelected(true);
	}
	
	public string Description
	{
		get
		{
			if (string.IsNullOrEmpty(DescriptionKey))
			{
				return string.Empty;
			}
			return DataStr.getString(DescriptionKey);
		}
	}
	
	/// <summary>
	/// Passing false only hides the highlight and never calls the container, so the container can
	/// clear items without being called back.
	/// </summary>
	public void OnSelected(bool bSelected)
	{
		Highlight.SetActive(bSelected);
		
		if (bSelected && ItemsContainer != null)
		{
			ItemsContainer.OnSelectItem(this);
		}
	}
	
	public void SetContent(VIPSwitchTabItem_Intro container, int lv)
	{
		ItemsContainer = container;
		
		// Levels below 1 share the rules icon and show no border; -1 leaves DescriptionKey empty,
		// so Description returns an empty string.
		if (lv < 1)
		{
			Icon.spriteName = "vip_rules_icon";
			Edge.gameObject.SetActive(false);
			LV = lv;
			
			switch (lv)
			{
			case 0 :
				Type = EItemType.Type_Rule;
				Name.text = DataStr.getString("vip.intro.title.rules");
				DescriptionKey = "vip.intro.des.rules";
				break;
			case -1 :
				Type = EItemType.Type_Benefit;
				Name.text = DataStr.getString("vip.intro.title.benefits");
				DescriptionKey = string.Empty;
				break;
			}
		}
		else
		{
			LV = lv;
		
			if (PlayerInfoProxy.Instance () == null ||
				PlayerInfoProxy.Instance ().data == null)
			{
				Edge.gameObject.SetActive(false);
			}
			else
			{
				// The border marks levels already reached: with VIPLV 3, levels 1 to 3 show it and
				// level 4 does not.
				Edge.gameObject.SetActive(lv <= PlayerInfoProxy.Instance().data.VIPLV);
			}
		
			Name.text = DataStr.getString("vip.intro.level", lv);
		
			PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo();
			if (playerInfo != null && lv <= playerInfo.VIPLV)
			{
				DescriptionKey = "vip.intro.des.reachedLv" + lv;
			}
			else
			{
				DescriptionKey = "vip.intro.des.newLv" + lv;
			}
		
			// Single digits are zero-padded: level 7 gives vip_lv_07 and level 12 gives vip_lv_12.
			Icon.spriteName = lv < 10 ? "vip_lv_0" + lv : "vip_lv_" + lv;
		
			Type = EItemType.Type_LVItem;
		}
	}
	
	public int VIPLV
	{
		get { return this.LV; }
	}
	
	public EItemType ItemType
	{
		get { return Type; }
	}
}
