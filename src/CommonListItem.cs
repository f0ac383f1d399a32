using UnityEngine;

/// <summary>
/// A row of a CommonList, showing one element of its list.
/// </summary>
public class CommonListItem : MonoBehaviour
{
	/// <summary>
	/// The multiplier that the list hands its rows with the elements (1 when it gives none).
	/// </summary>
	public float factor = 1f;

	public virtual void SetContent(System.Object data)
	{
	}
}
