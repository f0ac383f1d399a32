using UnityEngine;

/// <summary>
/// Loads the game's textures from Resources by path; GetTextureCurrLanguage takes the version of
/// the current locale ("path_locale") when there is one.
/// </summary>
public class TextureManager
{
	private static TextureManager _instance;

	public static TextureManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new TextureManager();
			}
			return _instance;
		}
	}

	public Texture2D GetTexture(string path)
	{
		return Resources.Load(path, typeof(Texture2D)) as Texture2D;
	}

	public Texture2D GetTextureCurrLanguage(string path)
	{
		return GetTexture(path + "_" + ApplicationVO.locale) ?? GetTexture(path);
	}

	public Texture2D GetSmallCard(string cardId)
	{
		return GetTexture("Card/126/" + cardId);
	}

	public Texture2D GetCard(string cardId)
	{
		return GetTexture("Card/195/" + cardId);
	}

	public Texture2D GetMiddleCard(string cardId)
	{
		return GetTexture("Card/360/" + cardId);
	}

	public Texture2D GetCombo(string skillId)
	{
		return GetTexture("Combo/" + skillId);
	}

	public Texture2D GetCityBgTexture()
	{
		return GetTexture("Bg/bg_city");
	}

	public Texture2D GetLevelUpWing()
	{
		return GetTexture("UI/levelup_wing");
	}
}
