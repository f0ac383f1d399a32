using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The side tool bar of the main scene: one button per item of the menu shown, in the order of
/// their positions, each named after its module key. A tap on a button sends "sideBarClick" with
/// that key. Buttons are found by their item's tag.
/// </summary>
public class ToolBarPanelView : MonoBehaviour
{
	public UIGrid grid;

	private string menuName;
	private List<ToolBarItemVO> items = new List<ToolBarItemVO>();
	private List<GameObject> buttons = new List<GameObject>();
	private Vector3 shownPosition;

	void Awake()
	{
		shownPosition = transform.localPosition;
	}

	public void Show(string name, MenuVO menu)
	{
		TweenPosition tween = GetComponent<TweenPosition>();
		if (tween != null)
		{
			tween.enabled = false;
		}
		transform.localPosition = shownPosition;
		gameObject.SetActive(true);
		if (name != menuName)
		{
			menuName = name;
			Build(menu);
		}
		SetEscapeResponses(true);
	}

	void Build(MenuVO menu)
	{
		SetEscapeResponses(false);
		foreach (GameObject b in buttons)
		{
			b.transform.parent = null;
			Destroy(b);
		}
		buttons.Clear();
		items = menu.menu == null ? new List<ToolBarItemVO>() : menu.menu.OrderBy(i => i.position).ToList();
		foreach (ToolBarItemVO item in items)
		{
			GameObject b = new GameObject(item.moduleName);
			b.transform.parent = grid.transform;
			b.AddComponent<BoxCollider>();
			b.AddComponent<UISprite>();
			NGUITools.AddWidget<UILabel>(b).name = "label";
			UIEventListener.Get(b).onClick = OnButtonClick;
			buttons.Add(b);
			SetButton(b, item.iconSprite, DataStr.getString(item.context));
			Paint(b, item, false);
		}
		grid.Reposition();
	}

	void OnButtonClick(GameObject b)
	{
		ToolBarItemVO item = items[buttons.IndexOf(b)];
		if (!string.IsNullOrEmpty(item.sfxName))
		{
			SoundHelper.PlaySFX(item.sfxName);
		}
		ApplicationFacade.Instance.SendNotification("sideBarClick", item.moduleName);
	}

	void SetButton(GameObject b, string icon, string text)
	{
		if (items[buttons.IndexOf(b)].iconMode)
		{
			b.GetComponent<UISprite>().spriteName = icon;
		}
		b.GetComponentInChildren<UILabel>().text = text;
	}

	/// <summary>The button of each item with this tag, passed to the action.</summary>
	void ForTag(string tag, System.Action<GameObject, ToolBarItemVO> action)
	{
		for (int i = 0; i < buttons.Count; i++)
		{
			if (items[i].tag == tag)
			{
				action(buttons[i], items[i]);
			}
		}
	}

	/// <summary>A grey button shows the grey background; an icon button keeps its icon.</summary>
	public void SetGray(string tag, bool gray)
	{
		ForTag(tag, (b, item) => Paint(b, item, gray));
	}

	void Paint(GameObject b, ToolBarItemVO item, bool gray)
	{
		UISprite sprite = b.GetComponent<UISprite>();
		if (!item.iconMode)
		{
			sprite.spriteName = "button_" + (gray ? "gray" : item.color ?? "blue");
		}
		sprite.color = gray ? Color.gray : Color.white;
	}

	public void SetEnabled(string tag, bool enable)
	{
		ForTag(tag, (b, item) => b.collider.enabled = enable);
	}

	public void SetSprite(SideButtonDataVO vo)
	{
		ForTag(vo.tag, (b, item) => SetButton(b, vo.sprite, string.IsNullOrEmpty(vo.dirextText) ? DataStr.getString(vo.contextKey) : vo.dirextText));
	}

	/// <summary>The tip badge of the tagged buttons shows the tip state; a null tag hides every badge.</summary>
	public void SetTip(string tag, int points, bool show)
	{
		for (int i = 0; i < buttons.Count; i++)
		{
			if (tag != null && items[i].tag != tag) continue;
			Transform tip = buttons[i].transform.Find("tip");
			if (tip == null && show)
			{
				tip = NGUITools.AddWidget<UISprite>(buttons[i]).transform;
				tip.name = "tip";
			}
			if (tip != null)
			{
				tip.gameObject.SetActive(show);
				tip.GetComponent<UISprite>().spriteName = "tip_" + points;
			}
		}
	}

	public void ShowByTag(string tag, bool show)
	{
		ForTag(tag, (b, item) => b.SetActive(show));
		SetEscapeResponses(gameObject.activeSelf);
		grid.Reposition();
	}

	/// <summary>At once, or moving down off the screen first; the callback then gets the bar.</summary>
	public void Hide(bool now, UIEventListener.VoidDelegate cb)
	{
		SetEscapeResponses(false);
		if (now || !gameObject.activeInHierarchy)
		{
			gameObject.SetActive(false);
			if (cb != null) cb(gameObject);
			return;
		}
		TweenPosition tween = TweenPosition.Begin(gameObject, 0.3f, shownPosition + new Vector3(0f, -Screen.height, 0f));
		tween.onFinished = t =>
		{
			gameObject.SetActive(false);
			if (cb != null) cb(gameObject);
		};
	}

	/// <summary>The shown buttons marked as the escape response answer the back key with a tap.</summary>
	void SetEscapeResponses(bool on)
	{
		for (int i = 0; i < buttons.Count; i++)
		{
			if (!items[i].isEscapeResponse) continue;
			EscapeResponseManager.UnRegisterResponse(buttons[i]);
			if (on && buttons[i].activeSelf)
			{
				EscapeResponseManager.RegisterResponse(buttons[i], "OnClick");
			}
		}
	}
}
