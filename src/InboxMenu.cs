using UnityEngine;

/// <summary>
/// The inbox's menu; Category names the part the inbox opens on.
/// </summary>
public class InboxMenu : MonoBehaviour
{
	public enum Category
	{
		ADMINISTRATE
	}
}
