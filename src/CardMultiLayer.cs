using System;
using System.Collections;
using UnityEngine;

// 加载的bundle_asset的工程名都叫做 cardPrefab_xxx
// _s3_ for 360*540
// _s4_ for 640*960
public class CardMultiLayer : MonoBehaviour
{
	/// <summary>
	/// Counted down by frame time. Once it runs out, the bundle is not shown and the default image
	/// stays.
	/// </summary>
	private const float TimeoutForOneFile = 60.0f;		// seconds
	
	private string	cardImgID_;							// card image id. Ex: 101, 10000
	
	private GameObject	cardObject_;					// UI obj of the card content: character+frame+darkmask+pet+skill+bg+star
														// While doing serialization, it would be filled with the "AssetBundle.Load(...)" result.
	private AssetBundle assetBundle_;					// Record this for releasing usage.

	private float currDownloadingTime;					// If it's auto logout while download the res.
	
	public EXT_UITexture	defaultImg;					// place the default img into 'content' while loading bundle_asset.

	public UISprite clanSprite;							// card factation
	
	public EXT_UITiledSprite border;					// card border
	
	public UIPanel cardPanel;
	
    private WWW www;
	
	private Card.CardSizeT cardSize_ = Card.CardSizeT.SIZE_360_540;
	
	
	private static bool useBigResForAll = true;
	
	public string cardImgID
	{
		set
		{
			// An unchanged id starts nothing. While the object is inactive the new id is only
			// stored, and OnEnable loads it.
			if (cardImgID_ != value)
			{
				cardImgID_ = value;
				if (!gameObject.activeInHierarchy)
				{
					return;
				}
				
				// Before start to download new res, release the previous.
				ReleaseRes();
				
				// Stops a download still running for the previous id, so it cannot attach its
				// object after this one.
				StopAllCoroutines();
				
				StartCoroutine( StartDownloadImage() );
			}
		}
		
		get
		{
			return cardImgID_;
		}
	}
	
	public void SetContent(DeckItemVO data)
	{
		// Do serialize
		cardImgID = data.imgID.ToString();		
		
		// set faction
		switch(data.clan)
		{
		case(1): 
			clanSprite.spriteName = "card_border_clan_camelot";
			break;
		case(2): 
			clanSprite.spriteName = "card_border_clan_druid";
			break;
		case(3): 
			clanSprite.spriteName = "card_border_clan_boss";
			break;
		}
		// Clan values other than 1–3 keep the previous sprite name, which is still resized here.
		clanSprite.MakePixelPerfect();
		
		// update border
		if (border != null && data != null)
		{
			border.spriteName = BorderSpriteName.getSpriteByBorderType2(data.borderType);
        }
	}
	
	public Card.CardSizeT cardSize
	{
		get { return cardSize_; }
		set { cardSize_ = value; }
	}
	
	public static string GetCardMultiLayerURL(string cardID, Card.CardSizeT size)
	{
		string bundlePathPrefix = "s3_";
		// While useBigResForAll is true, s4_ is chosen for every size. For example, card "101"
		// resolves to root + "card/cardPrefab_s4_101.unity3d".
		if (useBigResForAll)		// 2014-8-11 only use 'big' card res 
		{
			bundlePathPrefix = "s4_";
		}
		if (size == Card.CardSizeT.SIZE_640_960)
		{
			bundlePathPrefix = "s4_";
		}
		return OTA_UITexture.OTA_AssetBundle_Root + "card/cardPrefab_" + bundlePathPrefix + cardID + ".unity3d";
	}
	
	public void Start()
	{
		if (defaultImg != null)
		{
			switch (cardSize)
			{
			case Card.CardSizeT.SIZE_360_540:
				defaultImg.setTexture(OTA_UITexture.default_card_s3);
				break;
			case Card.CardSizeT.SIZE_640_960:
				defaultImg.setTexture(OTA_UITexture.default_card_s4);
				break;
			}
		}
	}

	/// <summary>
	/// Reloads the current id. A null or empty id only shows the default image.
	/// </summary>
	public void OnEnable()
	{
		// When enable, maybe the CardMultiLayer uses new 'cardImgID'
		ReleaseRes();
		
		StartCoroutine( StartDownloadImage() ); 
	}
	
	public void OnDisable()
	{
		StopAllCoroutines();
		
		// After disabled this object, the 'bundle_asset' should disappear too.
		ReleaseRes();
	}
	
	public void ReleaseRes()
	{
		if (cardObject_ != null)
		{	
			DestroyObject(cardObject_);
			cardObject_ = null;
		}

		if (assetBundle_ != null)
		{
			assetBundle_.Unload(true);
			assetBundle_ = null;
		}
		
		if(www != null)
		{
			www.Dispose();
			www = null;
		}
	}
	
	
	// -------------------------- Core fuction -------------------------

	private IEnumerator StartDownloadImage()
	{
		// The default image shows and the faction stays hidden until the bundle is instantiated.
		// On error or timeout they stay that way.
		defaultImg.gameObject.SetActive(true);
		clanSprite.gameObject.SetActive(false);
		
		// Skip invalid imgID
		if (String.IsNullOrEmpty(cardImgID_))
		{
			yield break;
		}
		
		while (!Caching.ready) 
		{
			yield return null;
		}
		yield return null; // Needed for to work- or wont the first time

		string url = GetCardMultiLayerURL(cardImgID_, cardSize_);
		// The cached copy is reused only when its version matches this one. Otherwise the bundle
		// is downloaded again.
		int version = GDSProxy.Instance.GetOTAResVersion(cardImgID_, "0");
		
		currDownloadingTime = TimeoutForOneFile;
		www = WWW.LoadFromCacheOrDownload(url, version);
		while (!www.isDone)
		{
			// if border case, if already downloaded a same url and saved in local data storage(Caching) 
			// cannot create a www conn
			// set time check here
			currDownloadingTime -= Time.deltaTime;
			if (currDownloadingTime > 0)
			{
				yield return null;
			}
			else
			{
				break;
			}
		}
		
		// -----------------------------------------------------
		// Normally run without any error.
		if (www.error == null && currDownloadingTime > 0)
		{		
			assetBundle_ = www.assetBundle;
			
			// Assume the 'cardX.unity3d' file just stored 1 asset. 
			GameObject prefab = assetBundle_.mainAsset as GameObject;

			cardObject_ = Instantiate(prefab) as GameObject;
			cardObject_.SetActive(true);
			
			// Keep position, rotation, scaling data
			cardObject_.transform.parent = cardPanel.gameObject.transform;
			
			cardObject_.transform.localPosition = Vector3.zero;
			cardObject_.transform.localEulerAngles = Vector3.zero;
			
			// Small cards reuse the 640x960 bundle scaled by 144/256 = 0.5625.
			if (useBigResForAll && cardSize_ == Card.CardSizeT.SIZE_360_540)
			{
				// 2014-8-12 All small card is converted from big card
				// 256 * 455 -> 144 * 256
				// 406_s3 -> 406_s4
				float fScale = 144.0f/256.0f;
				cardObject_.transform.localScale = new Vector3(fScale, fScale, 1.0f);
			}
			else
			{
				cardObject_.transform.localScale = Vector3.one;
			}
			cardObject_.AddComponent<PerspectiveLayer>();
			cardObject_.GetComponent<PerspectiveLayer>().margin = new Vector2(56.25f,56.25f);

			// Hide default card front image
			defaultImg.gameObject.SetActive(false);
			clanSprite.gameObject.SetActive(true);
		}
	}
}
