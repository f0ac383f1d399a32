/*
 * Plays a three-card reveal effect over a door background. Awake builds one card under each of
 * three holders, and SetContent then fills them, so it needs at least three entries. Each enable
 * loads the effect textures and runs BeginAnim, and each disable unloads them and stops the
 * sequence, so the effect restarts whenever the object is shown. A click anywhere on the object is
 * passed to clickHandler.
 */
using PrivetorUtilities;
using System.Collections;
using UnityEngine;

public class UpgradeCardAnimView : MonoBehaviour
{
	public UIAnimTexture anim;
	public EXT_UITexture bg;
	public EXT_UITexture light1;
	public EXT_UITexture light2;
	public EXT_UITexture light3;
	
	public UITweener lightAnim;
	
	public UITweener[] stage1;
	
	public UITweener[] stage2;
	
	public UITweener[] stage3;
	
	public Card cardPrefab;
	
	public GameObject[] cardHolder;
	
	private Card[] cards;
	
	public UIEventListener.VoidDelegate clickHandler;
	
	public UpgradeCardAnimView()
	{
		
	}
	
	public void Awake()
	{
		UIEventListener.Get(this.gameObject).onClick = OnClose;
		
		// Exactly three cards are built, so cardHolder must have at least three entries.
		this.cards = new Card[3];
		
		cards[0] = Instantiate(cardPrefab) as Card;
		cards[0].transform.parent = cardHolder[0].transform;
		cards[0].transform.localPosition = new Vector3(0, 0, -1);
		cards[0].transform.localScale = Vector3.one;
		
		cards[1] = Instantiate(cardPrefab) as Card;
		cards[1].transform.parent = cardHolder[1].transform;
		cards[1].transform.localPosition = new Vector3(0, 0, -1);
		cards[1].transform.localScale = Vector3.one;
		
		cards[2] = Instantiate(cardPrefab) as Card;
		cards[2].transform.parent = cardHolder[2].transform;
		cards[2].transform.localPosition = new Vector3(0, 0, -1);
		cards[2].transform.localScale = Vector3.one;
	}
	
	public void SetContent(DeckItemVO[] cardVO)
	{
		for(int i = 0; i < 3; ++i)
		{
			cards[i].SetContent(cardVO[i]);
		}
	}
	
	public void OnClose(GameObject obj)
	{
		if(clickHandler != null)
		{
			clickHandler(obj);
		}
	}
	
	public void OnEnable()
	{
		bg.setTexturePath("Effect/door_0");
		light1.setTexturePath("Effect/lightArea");
		light2.setTexturePath("Effect/lightArea");
		light3.setTexturePath("Effect/lightArea");
		anim.setTexturePath("Effect/effect_0");
		
		StartCoroutine(BeginAnim());
	}
	
	public void OnDisable()
	{
		TextureHelper.UnloadTexture(bg);
		TextureHelper.UnloadTexture(light1);
		TextureHelper.UnloadTexture(light2);
		TextureHelper.UnloadTexture(light3);
		TextureHelper.UnloadAnimTexture(anim);
		
		StopAllCoroutines();
	}
	
	/// <summary>
	/// Timeline: the light and the stage1 tweens start at once, stage2 starts after 0.5 s, and at
	/// 2.5 s the light is hidden and the stage3 objects are shown and played.
	/// </summary>
	public IEnumerator BeginAnim()
	{
		foreach(UITweener t in stage1)
		{
			t.ResetToBegin();
		}
		
		foreach(UITweener t in stage2)
		{
			t.ResetToBegin();
		}
		
		// Stage3 objects stay hidden until the final step so they cannot appear early.
		foreach(UITweener t in stage3)
		{
			t.gameObject.SetActive(false);
			t.ResetToBegin();
		}
		
		lightAnim.gameObject.SetActive(true);
		lightAnim.ResetToBegin();
		
		lightAnim.Play(true);
		
		foreach(UITweener t in stage1)
		{
			t.ResetToBegin();
			t.Play(true);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		foreach(UITweener t in stage2)
		{
			t.ResetToBegin();
			t.Play(true);
		}
		
		yield return new WaitForSeconds(2.0f);
		
		lightAnim.gameObject.SetActive(false);
		
		foreach(UITweener t in stage3)
		{
			t.gameObject.SetActive(true);
			t.ResetToBegin();
			t.Play(true);
		}
	}
}
