using UnityEngine;

/// <summary>
/// A number label that counts to a new value over a given time and bounces when it gets there.
/// </summary>
public class EXT_BounceNum : UILabel
{
	private float mFrom;
	private float mTo;
	private float mDuration;
	private float mTime;

	public void ResetTo(int value)
	{
		mFrom = mTo = value;
		mTime = mDuration = 0;
		text = value.ToString();
	}

	public void SetNumber(int target, float seconds)
	{
		mFrom = mTo;
		mTo = target;
		mDuration = seconds;
		mTime = 0;
	}

	void Update()
	{
		if (mTime >= mDuration)
		{
			return;
		}
		mTime += Time.deltaTime;
		text = Mathf.RoundToInt(Mathf.Lerp(mFrom, mTo, Mathf.Clamp01(mTime / mDuration))).ToString();
		if (mTime >= mDuration)
		{
			Vector3 scale = transform.localScale;
			TweenScale.Begin(gameObject, 0.2f, scale).from = scale * 1.3f;
		}
	}
}
