/// <summary>
/// A texture whose art is an over-the-air resource (cards, combos, bosses, events, gacha, misc, backgrounds),
/// named by kind and id; the art is taken from Resources/OTA/&lt;kind&gt;/&lt;id&gt; and kept in
/// the asked asset pool, and its bundle URL is under the CDN's OTA root.
/// </summary>
public class OTA_UITexture : EXT_UITexture
{
	public const string default_card_s3 = "Card/default_card_s3";
	public const string default_card_s4 = "Card/default_card_s4";

	public static string OTA_AssetBundle_Root
	{
		get { return ApplicationVO.cdnUrl + "ota/"; }
	}

	public static string GetMiscResURL(string name)
	{
		return OTA_AssetBundle_Root + "misc/" + name + ".unity3d";
	}

	public void SetCardRes(string cardId, Card.CardSizeT size, int version, AssetPoolId pool)
	{
		SetRes("card/" + size + "/" + cardId, false, pool);
	}

	public void SetLatestCardRes(string cardId, Card.CardSizeT size, AssetPoolId pool)
	{
		SetCardRes(cardId, size, GDSProxy.Instance.GetOTAResVersion(cardId, "1"), pool);
	}

	public void SetComboIcon(string skillId)
	{
		SetRes("combo/" + skillId, false, AssetPoolId.SKILL_COMBO);
	}

	public void SetBossRes(string bossImgId, int version)
	{
		SetRes("boss/" + bossImgId, false, AssetPoolId.DEFAULT);
	}

	public void SetEventCenterIcon(string name)
	{
		SetRes("eventcenter/" + name, false, AssetPoolId.EVENT_CENTER);
	}

	public void SetGachaRes(string name, bool pixelPerfect)
	{
		SetRes("gacha/" + name, pixelPerfect, AssetPoolId.DEFAULT);
	}

	public void SetMiscRes(string name, bool pixelPerfect, AssetPoolId pool)
	{
		SetRes("misc/" + name, pixelPerfect, pool);
	}

	public void SetMainBackgroundRes(string name, bool pixelPerfect)
	{
		SetRes("bg/" + name, pixelPerfect, AssetPoolId.DEFAULT);
	}

	private void SetRes(string path, bool pixelPerfect, AssetPoolId pool)
	{
		setTexturePath("OTA/" + path, pixelPerfect);
		AssetPool.Instance.Add(pool, mainTexture);
	}
}
