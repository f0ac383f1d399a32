/*
 * Static helpers that point a UITexture at a card texture in one of three sizes from
 * TextureManager. Each first gives the widget a fresh material, then sets the texture, pivot and,
 * if asked, pixel-perfect size.
 */
using UnityEngine;

public class CardUtils:MonoBehaviour
{
	
	public CardUtils ()
	{
		
	}
	
	/// <summary>
	/// Each call gives the texture a new material, so it is not shared with other widgets, and
	/// destroys the one it had before.
	/// </summary>
	private static void SetSharder(UITexture ut)
	{
        Shader shader = Shader.Find("Unlit/Transparent Colored");
		Destroy(ut.material);
		ut.material = new Material(shader);
	}
	
	private static void SetArgs(UITexture ut, UIWidget.Pivot pivot, bool bMakePixarPerfect)
	{
		if(bMakePixarPerfect){
			ut.MakePixelPerfect();
		}
		ut.pivot = pivot;
	}
	
	/// <summary>
	/// cardId is turned into a string with ToString, so numbers and strings both work.
	/// MakePixelPerfect runs after the texture is assigned, so it sizes the widget to that texture.
	/// </summary>
	public static void SetCard_126(UITexture ut, object cardId, UIWidget.Pivot pivot = UIWidget.Pivot.Center, bool bMakePixarPerfect = false)
	{
		SetSharder(ut);
		ut.material.mainTexture = TextureManager.Instance.GetSmallCard(cardId.ToString());
		SetArgs(ut, pivot, bMakePixarPerfect);
	}
	
	/// <summary>
	/// Same steps as SetCard_126, but the texture comes from TextureManager.GetCard.
	/// </summary>
	public static void SetCard_195(UITexture ut, object cardId, UIWidget.Pivot pivot = UIWidget.Pivot.Center, bool bMakePixarPerfect = false)
	{
		SetSharder(ut);
		ut.material.mainTexture = TextureManager.Instance.GetCard(cardId.ToString());
		SetArgs(ut, pivot, bMakePixarPerfect);
	}
	
	/// <summary>
	/// Same steps, but the texture comes from GetMiddleCard.
	/// </summary>
	public static void SetCard_360(UITexture ut, object cardId, UIWidget.Pivot pivot = UIWidget.Pivot.Center, bool bMakePixarPerfect = false)
	{
		SetSharder(ut);
		ut.material.mainTexture = TextureManager.Instance.GetMiddleCard(cardId.ToString());
		SetArgs(ut, pivot, bMakePixarPerfect);
	}
	
	public static void SetCardNull(UITexture ut)
	{
		ut.material = null;
	}
}
