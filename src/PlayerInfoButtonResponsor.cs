using System;
using UnityEngine;

/// <summary>
/// Eventhandler for playerinfo button on the MainHallBar.
/// </summary>
public class PlayerInfoButtonResponsor : MonoBehaviour
{
	public static event EventHandler<EventArgs> PlayerInfoHandler;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	void OnPlayerInfoButtonClick()
	{
		SoundHelper.PlaySFX("UI/Button/Tap", SoundCategory.UI);
		// Throws NullReferenceException when no listener has subscribed to the static event.
		PlayerInfoHandler(this, new System.EventArgs());
	}
}
