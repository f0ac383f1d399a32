/// <summary>
/// Small view-data objects for UI: side-button state, label, gray-out and tip count, a timed info
/// tip, and a confirmation dialog. The dialog constructors fill the text, button layout, an
/// optional yes/no callback and a mask flag, then load localized OK and Cancel labels.
/// </summary>
public class SideButtonActionVO
{
    public string tag;
    public bool enable;

    public SideButtonActionVO(string tag, bool enable)
    {
        this.tag = tag;
        this.enable = enable;
    }
}

public class SideButtonDataVO
{
	public string tag;
	public string sprite;
	public string contextKey;
	public string dirextText; // 如果此属性为空，则取contextKey来
	/// <summary>
	/// Every parameter is optional, so new SideButtonDataVO() leaves all four fields as empty
	/// strings.
	/// </summary>
	public SideButtonDataVO (string _tag="",string _sprite="",string _contextKey="",string _directText="") {
		tag = _tag;
		sprite = _sprite;
		contextKey = _contextKey;
		dirextText = _directText;
	}
}

public class SideButtonGrayVO {
	public string tag;
	public bool isGray;
	
	/// <summary>
	/// With no arguments the tag is empty and isGray is true, so a default instance is grayed.
	/// </summary>
	public SideButtonGrayVO (string sTag = "", bool bGray = true) {
		tag = sTag;
		isGray = bGray;
	}
}

public class SideButtonTipVO {
	public string tag;
	public int points;
	
	public SideButtonTipVO (string sTag = "", int numpt = 0) {
		tag = sTag;
		points = numpt;
	}
}

public class CommonInfoTipVO
{
	public string infoText;
	public float showTime;
	public float z;
	
	public CommonInfoTipVO (string pinfoText = "", float pshowTime = 0, float _z = -100) {
		infoText = pinfoText;
		showTime = pshowTime;
		z = _z;
	}
}
public class ConfirmationVO
{
    //弹窗样式需要用的东西
    public const int BUTTON_NONE = 0;
    public const int BUTTON_OK = 1;
    public const int BUTTON_CANCEL = 2;
    /// <summary>
    /// CANCEL is the same value as BUTTON_CANCEL (2), and BUTTON_OK_CANCEL (3) is numerically
    /// BUTTON_OK | BUTTON_CANCEL.
    /// </summary>
    public const int CANCEL = BUTTON_CANCEL;
    public const int BUTTON_OK_CANCEL = 3;
    public string title;
    public string description;
    public string bottomtips; //弹出框底部文字提示
    public string okKey;
    public string cancelKey;
    public int buttonFlag;
    public bool  bShowNext;
    public ConfirmCallback confirmCallBack;
    public int frameType; //弹框类型
    public delegate void ConfirmCallback(bool yes);

    /// <summary>
    /// Both constructors end by calling SetButtonString(), so okKey and cancelKey start as the
    /// localized "common.ok" and "common.cancel" strings. To show other labels, call
    /// SetButtonString(key1, key2) after construction. This overload sets bottomtips to an empty
    /// string.
    /// </summary>
    public ConfirmationVO(string description, string title = "", int buttonFlag = BUTTON_OK_CANCEL, ConfirmCallback callBack = null, bool ignoreMask = false)
    {
        this.title = title;
        this.description = description;
		this.buttonFlag = buttonFlag;
		this.bottomtips = string.Empty;

		SetButtonString();
        bIngoreMask = ignoreMask;
        confirmCallBack = callBack;
    }

    /// <summary>
    /// Takes the bottom tip as its third argument, so the title and the tip are both required.
    /// </summary>
    public ConfirmationVO(string description, string title, string bottomtips,int buttonFlag = BUTTON_OK_CANCEL, ConfirmCallback callBack = null, bool ignoreMask = false)
    {
		this.bottomtips = bottomtips;
        this.title = title;
        this.description = description;
        this.buttonFlag = buttonFlag;

		SetButtonString();
        bIngoreMask = ignoreMask;
        confirmCallBack = callBack;
    }

    public void SetButtonString()
    {
        this.okKey = DataStr.getLocalString("common.ok");
        this.cancelKey = DataStr.getLocalString("common.cancel");
    }

    /// <summary>
    /// Replaces both labels, looking the keys up through DataStr.getString rather than
    /// getLocalString; a later call to the parameterless overload puts the defaults back.
    /// </summary>
    public void SetButtonString(string key1,string key2)
    {
        this.okKey = DataStr.getString(key1);
        this.cancelKey = DataStr.getString(key2);
    }

    /// <summary>
    /// Both constructors assign it from their ignoreMask argument, which defaults to false;
    /// afterwards it changes only through IngoreMask.
    /// </summary>
    private bool bIngoreMask;
    public bool IngoreMask
    {
        get { return this.bIngoreMask; }
        set { this.bIngoreMask = value ; }
    }
}
