/*
 * Toolbar and menu entries: each item gives a label, icon, target module, position, tag, color
 * name and sound, and MenuVO groups the items with a buy-more flag that starts true.
 */
using UnityEngine;

public class ToolBarItemVO
{
	
	public string context; // 菜单显示文字	
	public string iconSprite; // 菜单icon 当ICON MODE为TRUE时生效。
	public string moduleName; // 跳转
	public float position; // 工具条里摆放的位置
	public string tag; // 用来区分不同的工具条
	public bool isEscapeResponse; // 当此按钮出现时，控制不响应esc键。
	public bool iconMode; // 当ICON MODE为TRUE时无按钮背景，此时必须提供icon
	public string color; //按钮颜色
	/// <summary>
	/// color is a string, while ButtonColor is an enum running from none = 0 to orange = 6, so
	/// relating the two needs a parse or lookup.
	/// </summary>
	public enum ButtonColor : int
	{
		none = 0,
			gray,
			blue,
			red,
			green,
			yellow,
			orange
	}
	public string sfxName = null; // 音效
	public int needTip; // 是否需要增加新手引导的tip提示，增加视觉效果tip提示，tip按照顺序0,1,2,3四种状态，0为新手引导完成后的状态，1为工会Ogre入口打开，boss攻打完毕，2为乡村被占领，3乡村可占领。
}

public class MenuVO {
	public ToolBarItemVO[] menu;
	public bool hasBuyMore = true;
}
