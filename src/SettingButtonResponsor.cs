using UnityEngine;

/// <summary>
/// Eventhandler for setting button on the MainHallBar.
/// </summary>
public class SettingButtonResponsor : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}

	void OnSettingButtonClick ()
	{
		// Routed as a side bar click with the setting module name, so settings open through the
		// same path as the side bar.
		ApplicationFacade.Instance.SendNotification("sideBarClick", "module_setting");
	}
}
