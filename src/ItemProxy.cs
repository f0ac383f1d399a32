/*
 * Keeps two item tables: a catalogue of item configs in ItemsConfig and the player's own items
 * with counts in mItemList. Each public request posts to the server through DServerConnection, and
 * its completion handler updates these tables and sends a PureMVC notification. Failed replies are
 * dropped with no notification. OpenInventory reloads the config first, and only then does
 * DoOpenInventory choose the global or the private inventory. Use and collect replies merge any
 * added goods into mItemList through AddPrivateInventoryItems.
 */
using UnityEngine;
using System.Collections.Generic;

using PureMVC.Patterns;
using JsonFx.Json;

/**
 * Global Item MetaInfo Management
 **/
public class ItemProxy : Proxy
{
	/// <summary>
	/// Registration key for the facade; `new` hides the base Proxy.NAME.
	/// </summary>
	public new const string NAME = "ItemProxy"; 
	public const bool ITEM_SERVICE_POST  = true;
	/// <summary>
	/// Player items with counts. UpdateItemList replaces this array whole, the UserItems setter
	/// overwrites counts in it, and AddPrivateInventoryItems grows it.
	/// </summary>
	ItemVO[] mItemList;
	/// <summary>
	/// Item config catalogue from ItemService.getItemConfig, searched by GetItemConfig.
	/// </summary>
	ItemVO[] ItemsConfig;
	/// <summary>
	/// 1 while an OpenInventory request waits for its config reply; 0 otherwise.
	/// </summary>
	private int GetItemsConfigSince;
	private RewardBaseVO CrtUsedItemInInventory;
	/// <summary>
	/// 1 forces the global inventory and 2 forces the private one; any other value lets
	/// DoOpenInventory decide from state. It is reset to 0 after each open.
	/// </summary>
	private int EnterGlobalInventoryForcely;
	/// <summary>
	/// Set true by a global inventory reply and false by a private one; DoOpenInventory uses it to
	/// reopen the same side.
	/// </summary>
	private bool bEnteredGlobalInventoryRecently;
	/// <summary>
	/// A single reused instance that describes the last single-item collect request; it is added to
	/// the local list when that request succeeds.
	/// </summary>
	private CommonGoodsVO CrtCollectedItemInInventory;
	
	public ItemProxy ( ) : base(ItemProxy.NAME) { }
	
	public void GetItemsManifest ( string uid, string worldId ) 
	{
		Dictionary<string ,string > param = new Dictionary<string, string>();
		param.Add("action", "ItemService.getItems");
		// GetShopList posts to the same endpoint with "from" set to "1". Both replies go through
		// UpdateItemList.
		param.Add("from", "0");
		DServerConnection.instance.Post<ItemsVO>("api/item/getitems.php", param, GetItemsManifest_complete);
	}

	void GetItemsManifest_complete ( ItemsVO vo )
	{
		if (vo.success)
		{
			UpdateItemList(vo.items);
		}
	}
	
	public void GetItemsConfig () 
	{
		Dictionary<string ,string > param = new Dictionary<string, string>();
		param.Add("action", "ItemService.getItemConfig");
		DServerConnection.instance.Post<ItemsVO>("gateway.php", param, GetItemsConfigCompleted);
	}
	
	// Item Config methods
	private void GetItemsConfigCompleted( ItemsVO vo )
	{
		if (vo.success)
		{
			UpdateItemsConfig(vo.items);
			// Set to 1 only by OpenInventory, and reset here, so only the load that it asked for
			// opens the inventory; any other load sends getItemsConfigComplete.
			switch(GetItemsConfigSince)
			{
			case 1:
				GetItemsConfigSince = 0;
				DoOpenInventory();
				break;
			default:
				SendNotification ("getItemsConfigComplete");
				break;
			}
		}
	}
	
	private void UpdateItemsConfig ( ItemVO[] vo )
	{
		if (vo != null)
		{
			// A null items array keeps the previous config. FixData runs on every entry before any
			// lookup.
			ItemsConfig = vo;
			foreach( ItemVO one in ItemsConfig )
			{
				one.FixData();
			}
		}
	}
	
	/**
	 * Get config of one item (might be equipment item, potion, booster, skill row aso.)
	 */
	public ItemVO GetItemConfig ( int id )
	{
		// Linear scan that returns the first entry with a matching itemId. It returns null when
		// the config is not loaded yet or the id is absent.
		if (ItemsConfig != null)
		{
			for (int i = 0; i < ItemsConfig.Length; i++)
			{
				if (ItemsConfig[i].itemId == id)
				{
					return ItemsConfig[i];
				}
			}
		}
		return null;
	}
	
	public void GetShopList ()
	{
		Dictionary<string ,string > param = new Dictionary<string, string>();
		param.Add("action", "ItemService.getItems");
		param.Add("from", "1");
		DServerConnection.instance.Post<ItemsVO>("api/item/getitems.php", param, GetShopList_complete);		
	}
	
	void GetShopList_complete ( ItemsVO vo )
	{
		if (vo.success)
		{
			UpdateItemList(vo.items);
			SendNotification("getShopListOk", vo.items);
		}
	}
	
	public void BuyItems ( int itemId, int count )
	{
		Dictionary<string ,string > param = new Dictionary<string, string>();
		param.Add("action", "ItemService.buyItem");
		param.Add("itemId", itemId.ToString());
		param.Add("itemCount", count.ToString());
		DServerConnection.instance.Post<UserItemsVO>("api/item/buyitem.php", param, BuyItemsComplete);		
	}
	
	void BuyItemsComplete ( UserItemsVO vo )
	{
		if (vo.success)
		{
			// The UserItems setter copies the returned counts onto items already in mItemList.
			UserItems = vo;

			// The payload is the whole local item list, not the server reply.
			SendNotification("buy_item_ok", mItemList);
		}	
	}

	public void UseItem ( int itemId, int num = 1)
	{
		Dictionary<string ,string > param = new Dictionary<string, string>();
		param.Add("action", "ItemService.useItem");
		param.Add("itemId", itemId.ToString());
		param.Add("itemCount", num.ToString());
		// The current top of the module stack goes to the server as "source"; PeekModule returns
		// an empty string when the stack is empty.
		ModuleStackProxy stackProxy =  ApplicationFacade.Instance.RetrieveProxy(ModuleStackProxy.NAME) as ModuleStackProxy;
		string crtModule = stackProxy.PeekModule();
		param["source"] = crtModule;
		DServerConnection.instance.Post<UserItemsVO>("api/item/useitem.php", param, UseItemComplete);		
	}
	
	void UseItemComplete ( UserItemsVO vo )
	{
		if (vo.success)
		{
			UserItems = vo;

			SendNotification("useItemComplete", vo);
		}	
	}
	
	public void UseInventoryItem( int itemId, int num = 1 )
	{
		Dictionary<string ,string > param = new Dictionary<string, string>();
		param.Add("action", "ItemService.useItemEx");
		param.Add("itemId", itemId.ToString());
		param.Add("itemCount", num.ToString());
		ModuleStackProxy stackProxy =  ApplicationFacade.Instance.RetrieveProxy(ModuleStackProxy.NAME) as ModuleStackProxy;
		string crtModule = stackProxy.PeekModule();
		param["source"] = crtModule;
		// Records the item being used as a NormalItem reward. The same object is reused on every
		// call.
		if (CrtUsedItemInInventory == null)
		{
			CrtUsedItemInInventory = new RewardBaseVO();
		}
		CrtUsedItemInInventory.type = (int)SpecialItemType.NormalItem;
		CrtUsedItemInInventory.subtype = itemId;
		CrtUsedItemInInventory.count = num;
		DServerConnection.instance.Post<ItemUsedResponseVO>("api/item/useitem.php", param, UseInventoryItemComplete);		
	}
	
	void UseInventoryItemComplete ( ItemUsedResponseVO vo )
	{
		if (vo.success)
		{
			// AddPrivateInventoryItems keeps only the NormalItem entries from the added list.
			if (vo.added != null && vo.added.Count>0)
			{
				AddPrivateInventoryItems(vo.added.ToArray());
			}
			SendNotification("useInventoryItemComplete", vo);
		}
	}
	
	public void OpenInventory ( int toGlobalInventoryForcely = 0 )
	{
		// The flag must be set before GetItemsConfig so that the completion handler sees 1 and
		// opens the inventory.
		GetItemsConfigSince = 1;
		EnterGlobalInventoryForcely = toGlobalInventoryForcely;
		GetItemsConfig();
	}

	private void DoOpenInventory ( )
	{
		PlayerInfoProxy proxy = ApplicationFacade.Instance.RetrieveProxy(PlayerInfoProxy.NAME) as PlayerInfoProxy;
		// Order of precedence: forced global (1), forced private (2), the player's
		// globalPackChanged flag, a recent global visit, and finally private.
		if (EnterGlobalInventoryForcely == 1)
		{
			GetGlobalInventory();
		}
		else if (EnterGlobalInventoryForcely == 2)
		{
			GetPrivateInventory();
		}
		else if ((proxy != null) && (proxy.data != null) && proxy.data.globalPackChanged)
		{
			GetGlobalInventory();
		}
		else if ( bEnteredGlobalInventoryRecently )
		{
			GetGlobalInventory();
		}
		else
		{
			GetPrivateInventory();
		}
		// Reset so that the next OpenInventory call with no argument decides from state again.
		EnterGlobalInventoryForcely = 0;
	}
	
	public void GetPrivateInventory ()
	{
		Dictionary<string ,string > param = new Dictionary<string, string>();
		param.Add("action", "ItemService.getPrivateInventoryEx");
		DServerConnection.instance.Post<InventoryVO>("gateway.php", param, GetPrivateInventoryCompleted);
	}
	
	private void GetPrivateInventoryCompleted ( InventoryVO vo )
	{
		if (vo.success)
		{
			bEnteredGlobalInventoryRecently = false;
			SendNotification("get_private_inventory_reply", vo);
		}
	}
	
	public void GetGlobalInventory ()
	{
		Dictionary<string ,string > param = new Dictionary<string, string>();
		param.Add("action", "PackService.getCardVault");
		DServerConnection.instance.Post<InventoryVO>("gateway.php", param, GetGlobalInventoryCompleted);
	}
	
	private void GetGlobalInventoryCompleted ( InventoryVO vo )
	{
		if (vo.success)
		{
			bEnteredGlobalInventoryRecently = true;
			SendNotification("get_global_inventory_reply", vo);
		}
	}
	
	public void CollectGlobalInventoryItem ( int type, int id, int num, int level = 0 )
	{
		Dictionary<string ,string > param = new Dictionary<string, string>();
		if (CrtCollectedItemInInventory == null)
		{
			CrtCollectedItemInInventory = new CommonGoodsVO();
		}
		CrtCollectedItemInInventory.type = type;
		CrtCollectedItemInInventory.subtype = id;
		CrtCollectedItemInInventory.count = num;
		// Builds "type_id:level:num". For example, type 3, id 105, level 0 and num 2 give
		// "3_105:0:2".
		string para = "";
		para += type;
		para += "_";
		para += id;
		para += ":";
		para += level;
		para += ":";
		para += num;
		param.Add("action", "PackService.collectCardtoDeck");
		param.Add("content", para);
		DServerConnection.instance.Post<ItemCollectedResponseVO>("gateway.php", param, CollectGlobalInventoryItemCompleted);
	}
	
	private void CollectGlobalInventoryItemCompleted ( BaseVO vo )
	{
		if (vo.success)
		{
			if (CrtCollectedItemInInventory != null)
			{
				// On success the locally recorded item is added, not the items from the reply.
				AddPrivateInventoryItems(new CommonGoodsVO[]{CrtCollectedItemInInventory});
			}
			SendNotification("collect_global_inventory_single_item_complete", vo);
		}
	}
	
	public void CollectAllGlobalInventoryItems ()
	{
		Dictionary<string ,string > param = new Dictionary<string, string>();
		param.Add("action", "PackService.collectCardtoDeck");
		// No "content" parameter is sent with this request, unlike the single-item and page
		// variants.
		DServerConnection.instance.Post<ItemCollectedResponseVO>("gateway.php", param, CollectAllGlobalInventoryItemsCompleted);
	}
	
	private void CollectAllGlobalInventoryItemsCompleted ( ItemCollectedResponseVO vo )
	{
		if (vo.success)
		{
			// A non-null but empty list merges nothing and still sends the notification.
			if (vo.added != null)
			{
				AddPrivateInventoryItems(vo.added.ToArray());
			}
			
			SendNotification("collect_global_inventory_all_items_complete", vo);
		}
	}
	
	public void CollectGlobalInventoryPage ( string pageContent )
	{
		Dictionary<string ,string > param = new Dictionary<string, string>();
		param.Add("action", "PackService.collectCardtoDeck");
		param.Add("content", pageContent);
		DServerConnection.instance.Post<ItemCollectedResponseVO>("gateway.php", param, CollectGlobalInventoryPageCompleted);
	}
	
	private void CollectGlobalInventoryPageCompleted ( ItemCollectedResponseVO vo )
	{
		if (vo.success)
		{
			if (vo.added != null)
			{
				AddPrivateInventoryItems(vo.added.ToArray());
			}
			SendNotification("collect_glbal_inventory_page_complete", vo);
		}
	}

	public void UpdateItemList ( ItemVO[] items )
	{
		// With a null array the old list stays, but "item_list_updated" is still sent.
		if (items != null)
		{
			mItemList = items;
			foreach( ItemVO one in mItemList )
			{
				one.FixData();
			}
		}
		ApplicationFacade.Instance.SendNotification ("item_list_updated");
	}
	
	private void AddPrivateInventoryItems ( CommonGoodsVO[] vo )
	{
		if (vo != null)
		{
			List<CommonGoodsVO> adds = new List<CommonGoodsVO>();
			for ( int i=0;i<vo.Length;i++ )
			{
				// Only NormalItem goods are merged; every other type is skipped.
				if ( vo[i].type != (int)SpecialItemType.NormalItem ) { continue; }
				adds.Add(vo[i]);
			}
			
			// With no list yet, each kept good becomes a new ItemVO. Duplicate subtypes in one
			// batch become separate entries.
			if (mItemList == null)
			{
				mItemList = new ItemVO[adds.Count];
				for (int i = 0; i < mItemList.Length; i++)
				{
					adds[i].fixData();
					ItemVO newOne = new ItemVO();
					newOne.itemId = adds[i].subtype;
					newOne.itemCount = adds[i].count;
					mItemList[i] = newOne;
				}
			}
			else
			{
				// Each good whose subtype matches an existing itemId adds to that count, is nulled
				// in adds and is counted in updateFlag. Example: the list holds {7:2} and adds
				// holds {7:3, 9:1}, so item 7 becomes 5 and left is 1.
				int updateFlag = 0;
				for ( int i=0;i<adds.Count;i++ )
				{
					CommonGoodsVO one = adds[i];
					for ( int j=0;j<mItemList.Length;j++ )
					{
						if (one.subtype == mItemList[j].itemId)
						{
							mItemList[j].itemCount += one.count;
							adds[i] = null;
							updateFlag++;
							break;
						}
					}
				}
				int left = adds.Count - updateFlag;
				if (left > 0)
				{
					// Don't know how to merge two diff-type array: maintain a vector: 
					List<ItemVO> tempList = new List<ItemVO>(mItemList);
					// Goods still non-null had no match and are appended. In the example, item 9
					// is added with count 1.
					for ( int i=0;i<adds.Count;i++ )
					{
						if (adds[i] != null)
						{
							ItemVO newOne = new ItemVO();
							CommonGoodsVO oldOne = adds[i];
							oldOne.fixData();
							newOne.itemId = oldOne.subtype;
							newOne.itemCount = oldOne.count;
							tempList.Add(newOne);
						}
					}
					mItemList = tempList.ToArray();
				}
			}
			// Sent for any non-null input, even when nothing was merged.
			ApplicationFacade.Instance.SendNotification("item_list_updated");
		}
	}
	
	/**
	 * Find item with in-memory itemlist, which is stored in ItemVO mItemList
	 */
	public ItemVO FindItem ( int id )
	{
		if (mItemList != null)
		{
			for (int i = 0; i < mItemList.Length; i++)
			{
				if (id == mItemList[i].itemId)
				{
					return mItemList[i];
				}
			}
		}
		// A miss is logged before null is returned.
		HDebug.Log("Exception: can not find item: "+id);
		return null;
	}
	
	/**
	 * Get item's player-specific secondary information: a count that reflects how many items left in current account.
	 */
	public int GetItemCount ( int id )
	{
		ItemVO item = FindItem(id);
		// An item not in the local list counts as 0.
		return (item == null) ? 0 : item.itemCount;
	}
	
	/// <summary>
	/// Write-only. Counts are applied only to items already in mItemList, and unknown ids are
	/// ignored. The notification fires for any non-null value, even one with null userItems.
	/// </summary>
	protected UserItemsVO UserItems
	{
		set
		{
			if (value != null)
			{
				if ((value.userItems != null))
				{
					for (int i = 0; i < value.userItems.Count; i++)
					{
						ItemVO finder = FindItem(value.userItems[i].itemId);
						if (finder != null)
						{
							finder.itemCount = value.userItems[i].itemCount;
						}
					}
				}
				ApplicationFacade.Instance.SendNotification("item_list_updated");
			}
		}
	}
	
	/*
	 *  Unlock new inventory slots for this player
	 */
	public void UnlockNewPage()
	{
		Dictionary<string ,string > param = new Dictionary<string, string>();
		param.Add("action", "ItemService.unLockInventorySlots");
		DServerConnection.instance.Post<BaseVO>("gateway.php", param, UnlockNewPageCompleted);	
	}
	
	public void UnlockNewPageCompleted( BaseVO vo )
	{
		if( vo.success )
		{
			SendNotification("inventory_unlock_new_page_completed", vo );
		}
	}
	
	public static bool isSpecialItem( SpecialItemType t )
	{
		// Both bounds are exclusive, so FirstSpecialItemIndex and FirstGiftUnit themselves are not
		// special.
		if ( (int)t > (int)SpecialItemType.FirstSpecialItemIndex && (int)t < (int)SpecialItemType.FirstGiftUnit ) { return (true);} // every supported type
		return (false);
	}
}
