/*
 * Sends the get, play, keep-reward and dismiss-reward requests for the mini game whose id is in
 * the static miniGameID. Each request does nothing while that id is 0 or below. Every handler
 * forwards the reply as a notification without checking whether it succeeded.
 */
using System.Collections.Generic;

using PureMVC.Patterns;
using JsonFx;
using JsonFx.Json;

public class MiniGameProxy : Proxy
{
	public new const string NAME = "MiniGameProxy";
	public const bool MINIGAME_SERVICE_POST = true;

	/// <summary>
	/// Shared by every instance. The default of 0 blocks all requests until a positive id is
	/// assigned.
	/// </summary>
	public static int miniGameID = 0;
	
	public MiniGameProxy() : base(MiniGameProxy.NAME)
	{
	}
	/*
	 * 获取小活动
	 */
	public void GetMiniGame()
	{
		if (miniGameID <= 0)
		{
			return;
		}
		
		Dictionary<string ,string > param = new Dictionary<string, string>( );
		
		param.Add("action","MiniGameService.getMiniGame");
		param.Add("gameId",miniGameID.ToString());
		DServerConnection.instance.Post<MiniGameVO>("api/minigame/getminigame.php", param, GetMiniGameHandler);
	}
	
	private void GetMiniGameHandler(MiniGameVO vo)
	{
		SendNotification("module_minigame", vo);
	}
	
	/*
	 * play的时候传一个参数，点击的位置
	 */
	public void PlayMiniGame(int sel)
	{
		if (miniGameID <= 0)
		{
			return;
		}
		
		Dictionary<string ,string > param = new Dictionary<string, string>( );
		
		param.Add("action","MiniGameService.playMiniGame");
		// The position the player picked, sent as a decimal string.
		param.Add("position",sel.ToString());
		param.Add("gameId",miniGameID.ToString());
		DServerConnection.instance.Post<MiniGameVO>("api/minigame/playminigame.php", param, PlayMiniGameHandler);
	}

	private void PlayMiniGameHandler(MiniGameVO vo)
	{
		SendNotification("minigame_play", vo);
	}
	
	/*
	 * 接受奖励
	 */
	public void KeepReward()
	{
		if (miniGameID <= 0)
		{
			return;
		}
		Dictionary<string ,string > param = new Dictionary<string, string>( );
		
		param.Add("action","MiniGameService.keepReward");
		param.Add("gameId",miniGameID.ToString());
		DServerConnection.instance.Post<MiniGameVO>("api/minigame/keepreward.php", param, KeepRewardHandler);
	}

	private void KeepRewardHandler(MiniGameVO vo)
	{
		// Sent whether or not the server accepted the request.
		SendNotification("minigame_receive_reward", vo);
	}
	
	/*
	 * 放弃奖励
	 */
	public void DiscardReward()
	{
		if (miniGameID <= 0)
		{
			return;
		}
		Dictionary<string ,string > param = new Dictionary<string, string>( );
		
		// The server action is dismissReward, and its reply goes out as "minigame_receive_seed".
		param.Add("action","MiniGameService.dismissReward");
		param.Add("gameId",miniGameID.ToString());
		DServerConnection.instance.Post<MiniGameVO>("api/minigame/dismissreward.php", param, DiscardRewardHandler);
	}
	
	private void DiscardRewardHandler(MiniGameVO vo)
	{
		SendNotification("minigame_receive_seed", vo);
	}
}
