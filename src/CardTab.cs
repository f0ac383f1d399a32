/*
 * A tab button that raises tabClickHandler, with itself as sender and null args, each time
 * OnTabClick is called.
 */
using System;
using UnityEngine;

public class CardTab : MonoBehaviour {

	public UISprite sp_icon;

    public int mIndex;

	public CardTab() {
	}

    public event EventHandler<SimpleEventArgs> tabClickHandler;

	public void Awake() {
	}
	
	public void OnEnable() {
	}

	public void Start() {
	}

	public void OnTabClick() {
		HDebug.Log("Tab is clicked...\n");
        if (tabClickHandler != null)
		{
            tabClickHandler(this, null);
        }
    }
}
