/*
 * Drives the HP, ATK and level labels of a card preview. The first Preview call finds or attaches
 * a JumpingNumber on each number label and a TweenScale on the level label; until then SetColor
 * and HasPlusSymbol find null fields and do nothing. The DeckItemVO overloads turn a card, or a
 * card measured against an older one, into HP, ATK and level values and pass them to the integer
 * Preview. That Preview either hands the values to the numbers and replays the level tween, or
 * resets the numbers on invalid input.
 */
using UnityEngine;

public class AniHeroInfo : MonoBehaviour 
{
	private JumpingNumber aniHP;
	private JumpingNumber aniATK;
	private TweenScale aniLevel;

	private bool mInit;
	/// <summary>
	/// Level string last shown. The level tween replays only when this changes, and the reset
	/// branch clears it so the next valid level replays.
	/// </summary>
	private string mLastLevel;

	public UILabel lb_HP;
	public UILabel lb_ATK;
	public UILabel lb_level;

	// Use this for initialization
	void Awake () 
	{
	}

	/// <summary>
	/// Reuses any component already on a label and configures the level tween only when it has to
	/// be added, so a TweenScale set up on the label keeps its own settings; a new one shrinks from
	/// 64 to 40 over half a second.
	/// </summary>
	void DoInit()
	{
		// init HP number
		if(lb_HP != null)
		{
			aniHP = lb_HP.GetComponent<JumpingNumber>();
			if(aniHP == null)
			{
				aniHP = lb_HP.gameObject.AddComponent<JumpingNumber>();
			}
		}
		// init ATK number
		if(lb_ATK != null)
		{
			aniATK = lb_ATK.GetComponent<JumpingNumber>();
			if(aniATK == null)
			{
				aniATK = lb_ATK.gameObject.AddComponent<JumpingNumber>();
			}
		}
		// init level scale tween
		if(lb_level != null)
		{
			aniLevel = lb_level.GetComponent<TweenScale>();
			if(aniLevel == null)
			{
				aniLevel = lb_level.gameObject.AddComponent<TweenScale>();
				aniLevel.from = new Vector3(64, 64, 1);
				aniLevel.to = new Vector3(40, 40, 1);
				aniLevel.duration = 0.5f;
			}
		}
		mInit = true;
	}

	public void SetColor(Color color)
	{
		if(aniHP != null)
		{
			aniHP.SetColor(color);
		}
		if(aniATK != null)
		{
			aniATK.SetColor(color);
		}
	}

	public bool HasPlusSymbol
	{
		set
		{
			if(aniHP != null)
			{
				aniHP.HasPlusSymbol = value;
			}
			if(aniATK != null)
			{
				aniATK.HasPlusSymbol = value;
			}
		}
	}

	/* 动画显示一张牌
	参数：
		HP：HP收益，负数表示不计算动画，数字置为0
		ATK：ATK收益，负数表示不计算动画，数字置为0
		LV：等级
		bSound：是否需要滚动音效
		bHyphenInsteadOf0：0是否显示为“-”
		bHasPlusSymbol：是否拥有数字+符号
	*/
	public void Preview(int HP, int ATK, int LV, bool bSound = false, bool bHyphenInsteadOf0 = false, bool bHasPlusSymbol = false)
	{
		if(!mInit)
		{
			DoInit();
		}
		// Both gains must be zero or more and the level positive; anything else, such as the -1
		// triple built for a null card, takes the reset branch.
		if(HP >= 0 && ATK >= 0 && LV > 0)
		{
			if(aniHP != null)
			{
				aniHP.bNeedSound = bSound;
				// A zero HP with the hyphen option shows "-" through SetInstantly and still
				// assigns number 0; only a non-zero HP updates the HP plus-symbol flag, while ATK
				// always takes it.
				if(HP == 0)
				{
					if(bHyphenInsteadOf0)
					{
						aniHP.SetInstantly("-", 0);
					}
				}
				else
				{
					aniHP.HasPlusSymbol = bHasPlusSymbol;
				}
				aniHP.number = HP;				
			}
			if(aniATK != null)
			{
				aniATK.bNeedSound = bSound;
				aniATK.HasPlusSymbol = bHasPlusSymbol;
				aniATK.number = ATK;
			}
			// Compared as strings, so previewing level 5 twice plays the tween once.
			if(aniLevel != null && mLastLevel != LV.ToString())
			{
				mLastLevel = LV.ToString();
				aniLevel.ResetToBegin();
				aniLevel.Play(true);
			}
		}
		else
		{
			mLastLevel = null;
			// not play gain animation, set to minimum
			if (bHyphenInsteadOf0)
			{
				if(aniHP != null)
				{
					aniHP.SetInstantly("-", 0);
				}
				if(aniATK != null)
				{
					aniATK.SetInstantly("-", 0);
				}
			}
			else
			{
				if(aniHP != null)
				{
					aniHP.number = 0;
				}
				if(aniATK != null)
				{
					aniATK.number = 0;
				}
			}
		}
	}

	public void Preview (DeckItemVO vo, DeckItemVO oldVO, bool bSound = false, bool bHyphenInsteadOf0 = false)
	{
		int HP, ATK, LV;
		bool bHasPlusSymbol = false;
		if(vo != null)
		{
			if(oldVO != null)
			{
				// With an old card the gains are differences: HP 500 against 420 gives 80 with a
				// plus sign, while 400 against 420 gives -20 and sends the whole preview to the
				// reset branch.
				HP = vo.HP - oldVO.HP;
				ATK = vo.ATK - oldVO.ATK;
				bHasPlusSymbol = true;
			}
			else
			{
				HP = vo.HP;
				ATK = vo.ATK;
			}
			LV = vo.level;
		}
		else
		{
			HP = -1;
			ATK = -1;
			LV = -1;
		}
		Preview(HP, ATK, LV, bSound, bHyphenInsteadOf0, bHasPlusSymbol);
	}

	public void Preview (DeckItemVO vo, bool bSound = false)
	{
		Preview(vo, null, bSound, false);
	}
}
