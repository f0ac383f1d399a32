using UnityEngine;

/// <summary>
/// Counts seconds down to zero and shows what is left as "HH:MM:SS", with the days in front.
/// </summary>
public class CountDown : MonoBehaviour
{
	public UILabel label;

	private float endTime;

	public int CountDownSecond
	{
		get { return Mathf.Max(0, Mathf.CeilToInt(endTime - Time.time)); }
		set
		{
			endTime = Time.time + value;
			Update();
		}
	}

	void Update()
	{
		label.text = PrivetorUtilities.Utils.FormatDowncount(CountDownSecond, true);
	}
}
