using UnityEngine;

/// <summary>
/// A guild's crest: its style's shape, the base and primary colour layers and the emblem, each a
/// sprite named after its id.
/// </summary>
public class GuildCrest : MonoBehaviour
{
	public UISprite sp_style;
	public UISprite sp_base;
	public UISprite sp_primary;
	public UISprite sp_emblem;

	public void SetContent(CrestSetting setting)
	{
		sp_style.spriteName = "crest_style_" + setting.crestStyleId;
		sp_base.spriteName = "crest_base_" + setting.crestStyleId + "_" + setting.crestBaseColor;
		sp_primary.spriteName = "crest_primary_" + setting.crestStyleId + "_" + setting.crestPrimaryColor;
		sp_emblem.spriteName = "crest_emblem_" + setting.crestEmblem;
	}
}
