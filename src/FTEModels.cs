/*
 * Configuration for a guided tutorial: FTEConfigVO holds stages, and each stage holds an array of
 * steps. Each step describes what to highlight, the hint text and arrow, when it completes and
 * which commands to send on exit. Server values hang off steps and stages as dictionaries, and
 * FTECompleteVO is the reply carrying an FTEId.
 */
using System.Collections.Generic;

public class FTEStepVO {
	public string stepID;
	public string[] triggerEvents;
	public string hintObject;
	public string hintObjectTag;
	public string tagIndex;
	public float[] expandHintRect; 
	public float[] offsetHintRect;
	public string highlightSprite;
	public string[] hintObjectLight;
	public string lightenObjectTag;
	public string lightenTagIndex;
	public int arrowDir;
	public string hintMsg;
	public string[] hintMsgSupplement;
	public float delay;
	public bool clearMaskColor;
	
	public string gotoModule;
	public string clickfinish; // clickfinish， "secretary"、 "object"（非必需）
	public string holemask; // hole的背景 circle rect
	public string[] sendCommandsWhileExit;
	public bool IsDraging = false;
	public string[] hintcurrency; // Currency fte
	public string currencytitle;
	public float[] tipsPos; // tip相对的位置
	public bool showSecretary;
	public float[] dragDeltPos; // 对手指位置的手工修正
	public bool notTrigerGame = false;
	public Dictionary<string,string[]> serverData;
    public bool independentUI = false; // 强制黑屏，不使用两个箭头，使用自定义图片资源。
    public float[] textBgScale;// 描述底图缩放比例
	public bool firstClickFinish = false; // 点击就过的fte，点击触发的第一个事件就会让fte完成，否则继续接受点击事件。
	public bool tipCliderFullScreen = false; // tipClider 是FullScreen还是 current Canvas
	public string stepStartNoticeEvent;//FTE步骤开始时会push这个事件出来，SCRIPT通过这个知道开始进行了
	public float dragAnimDelay = 1.0f; // 拖拽动画delay
	/// <summary>
	/// Unlike serverData, both stepServerData and stageServerData start as empty dictionaries, so
	/// lookups on a new object need no null check.
	/// </summary>
	public Dictionary<string,Dictionary<string,object>> stepServerData = new Dictionary<string, Dictionary<string, object>>();
	public bool hintHead = true; // headicon是否提示
	public int fte_350 = -1; // 350 FTE store使用 6或7
	public string fteRewardCardID = string.Empty; // fte 宝物奖励
}

public class FTEStageVO {
	public string stageID;
	public bool save;
	public Dictionary<string,string[]> serverData;
	public FTEStepVO[] steps;
	public Dictionary<string,Dictionary<string,object>> stageServerData = new Dictionary<string, Dictionary<string, object>>();
}

public class FTEConfigVO {
	public FTEStageVO[] stages;
}

public class FTECompleteVO:BaseVO{
	public int FTEId;
}

public class FTEServerDataVO
{
    public Dictionary<string, object> serverData;

}
