using UnityEngine;

/// <summary>
/// A number label that runs from its old value to a new one when number is set.
/// </summary>
public class JumpingNumber : MonoBehaviour
{
	public UILabel lb_number;
	public float duration = 0.5f;
	public bool HasPlusSymbol;
	public bool bNeedSound;

	private int mNumber;
	private float mFrom;
	private float mTime;

	void Awake()
	{
		if (lb_number == null)
		{
			lb_number = GetComponent<UILabel>();
		}
		mTime = duration;
	}

	public int number
	{
		get { return mNumber; }
		set
		{
			if (value == mNumber)
			{
				return;
			}
			mFrom = mNumber;
			mNumber = value;
			mTime = 0;
			if (bNeedSound)
			{
				SoundHelper.PlaySFX("SFX/NumberSort");
			}
		}
	}

	/// <summary>
	/// Shows text at once, with value as the number to run from next time.
	/// </summary>
	public void SetInstantly(string text, int value)
	{
		mNumber = value;
		mTime = duration;
		lb_number.text = text;
	}

	public void SetColor(Color color)
	{
		lb_number.color = color;
	}

	void Update()
	{
		if (mTime >= duration)
		{
			return;
		}
		mTime += Time.deltaTime;
		int shown = Mathf.RoundToInt(Mathf.Lerp(mFrom, mNumber, Mathf.Clamp01(mTime / duration)));
		lb_number.text = (HasPlusSymbol && shown > 0 ? "+" : "") + shown;
	}
}
