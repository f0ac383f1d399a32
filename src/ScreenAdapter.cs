using UnityEngine;

/// <summary>
/// Keeps a screen at its offset from the centre of its parent.
/// </summary>
public class ScreenAdapter : MonoBehaviour
{
	public Vector3 adp_offset = Vector3.zero;

	void Start()
	{
		ReAdjust();
	}

	public void ReAdjust()
	{
		transform.localPosition = new Vector3(adp_offset.x, adp_offset.y, transform.localPosition.z);
	}
}
