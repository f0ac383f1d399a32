/*
 * Plays the level-up overlay for the player's current VIP level. SetContent picks the level sprite
 * and unlock text, then a coroutine starts the wing animations and glitter tweens, and 0.2 seconds
 * later the unlock intro tweens. A click rewinds the tweens so the next showing starts from the
 * beginning, then calls the handler the mediator assigned.
 */
using UnityEngine;
using System.Collections;

public class VIPLevelUpAnimView : MonoBehaviour
{
	public UIEventListener.VoidDelegate onClickHandler;
	public UITexture transparentBackground;
	public UISprite CurrentLevel;
	public GameObject LeftWingPivot;
	public GameObject RightWingPivot;
	public GameObject unlockVIPIntro;
	public UILabel unlockVIPDescLabel;
	public UITexture LeftWing;
	public UITexture RightWing;
	public UITweener[] glitterTweeners;
	public TweenScale unlockVipIntroTweenScale;
	public TweenPosition unlockVipIntroTweenPosition;
	void Start ()
	{
		Shader shader = Shader.Find ("Unlit/Transparent Colored");
		// The backdrop gets its own material and a black colour at 70% alpha, anchored at its
		// top-left corner.
		transparentBackground.material = new Material (shader);
		transparentBackground.color = new Color (0, 0, 0, 0.7f);
		transparentBackground.pivot = UIWidget.Pivot.TopLeft;
	}
	
	public void SetContent ()
	{
		PlayerInfo playerInfo = PlayerInfoProxy.GetPlayerInfo ();
		CurrentLevel.spriteName = playerInfo.VIPLV >= 10 ? "vip_lv_" + playerInfo.VIPLV : "vip_lv_0" + playerInfo.VIPLV;
		unlockVIPDescLabel.text = DataStr.getString("vip.intro.des.lv" + playerInfo.VIPLV);
		// The label goes back to its parent's origin on each showing, before the intro tweens
		// play.
		unlockVIPDescLabel.transform.localPosition = Vector3.zero;
		StartCoroutine(this.playAnimationSequence());
	}
	
	IEnumerator playAnimationSequence()
	{
		yield return new WaitForSeconds(0.05f);
		LeftWingPivot.animation.Play();
		RightWingPivot.animation.Play();
		foreach(UITweener tw in glitterTweeners)
		{
			tw.Play(true);
		}
		yield return new WaitForSeconds(0.2f);
		unlockVipIntroTweenScale.Play(true);
		unlockVipIntroTweenPosition.Play(true);
	}
	
	void OnClick ()
	{
		resetLayout();
		this.onClickHandler(this.gameObject);
	}
	
	void resetLayout()
	{
		unlockVipIntroTweenScale.ResetToBegin();
		unlockVipIntroTweenPosition.ResetToBegin();
		foreach(UITweener tw in glitterTweeners)
		{
			tw.ResetToBegin();
		}
	}
}
