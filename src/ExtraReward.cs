using UnityEngine;

/// <summary>
/// One tier reward of a summon offer; a tap on it runs clickCallBack.
/// </summary>
public class ExtraReward : MonoBehaviour
{
	public CommonReward reward;
	public System.Action clickCallBack;

	void OnClick()
	{
		if (clickCallBack != null)
		{
			clickCallBack();
		}
	}
}
