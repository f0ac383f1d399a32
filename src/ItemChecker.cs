/*
 * A clickable checkbox that flips its checked state and checkmark sprite, then reports the change
 * to the nearest InboxPanelView above it so the footer can follow the selection.
 */
using UnityEngine;

public class ItemChecker : MonoBehaviour {

	public UISprite sp_bg;
	public UISprite sp_checked;
	bool mChecked;
	
	
	public void OnClick() {

		Toggle();

		InboxPanelView p = NGUITools.FindInParents<InboxPanelView>(this.gameObject);
		if (p != null)
			p.OnCheckboxToggle(this);
	}

	public void Toggle() {
		sp_checked.gameObject.SetActive(!mChecked);
		sp_bg.spriteName = mChecked ? "common_checkbox_normal" : "common_checkbox_normal";
		mChecked = !mChecked;
	}
	
	public bool IsChecked {
		get { return mChecked; }
	}
}
