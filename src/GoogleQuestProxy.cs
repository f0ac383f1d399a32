/*
 * Completes a quest in two round trips. A token request queues the quest id; its reply dequeues
 * one id and posts a completion carrying a hash of uid, quest id, token and a fixed constant. A
 * completion reply with success and status 1 is passed to KGoogleService to claim the returned
 * quest id.
 */
using UnityEngine;
using PureMVC.Patterns;

using System.Collections.Generic;
using PrivetorLab.Util;
using PrivetorLab.Social;

public class GoogleQuestProxy : Proxy {
	public new const string NAME = "GoogleQuestProxy";
	/// <summary>
	/// A FIFO queue: token replies are paired with quest ids in request order, one id per
	/// successful reply.
	/// </summary>
	Queue<string> questStack = new Queue<string>();
    private const string GQUESTCRYPTO = "QUEST_SALT_PLACEHOLDER";
	public GoogleQuestProxy() : base(NAME) {

	}

	/// <summary>
	/// Static, so the latest token is shared by all instances and overwritten by each successful
	/// token reply.
	/// </summary>
	private static string token = string.Empty;
	public void GetQuestToken(string questId) {
		if (null != questStack) {
			 questStack.Enqueue(questId);
		}
		HDebug.Log( "questStack.Enqueue: " + questId);
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "ThirdPartService.getQuestToken");
		DServerConnection.instance.Post<GoogleQuestTokenVO>("api/third/getquesttoken.php", dict, onQuestTokenResult);
	}

	public void onQuestTokenResult(GoogleQuestTokenVO vo) {
		// A failed token reply leaves its quest id queued, so the next successful reply dequeues
		// that older id first.
		if (vo.success) {
			string uid = vo.playerInfo.uid;
			token = vo.token;
			if (null != questStack && questStack.Count > 0) {
				string questId = questStack.Dequeue();
				HDebug.Log( "questStack.Dequeue: " + questId);
				if (null != questId && questId.Length > 0) {
					RequestQuestReward(vo.playerInfo.uid, questId);
				}
			}
		}
	}

	public string getClientCrypt(string uid, string questid) {
		HDebug.Log("uid: " + uid + ", quest id:" + questid);
		// The inputs are joined in this fixed order before hashing; token is whatever the last
		// successful reply stored.
		return KUtil.getMD5Hash(uid + questid + token + GQUESTCRYPTO);
	}

	/** 
	api/third/completequest.php
	*/
	public void RequestQuestReward(string uid, string questId) {
		string clientCrypt = getClientCrypt(uid, questId);
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("action", "ThirdPartService.completeQuest");
		dict.Add("questId", questId);
		dict.Add("clientEncrypt", clientCrypt);
		HDebug.Log("clientEncrypt: " + clientCrypt);
		DServerConnection.instance.Post<GoogleQuestRewardResultVO>("api/third/completequest.php", dict, onQuestRewardResult);
	}

	public void onQuestRewardResult(GoogleQuestRewardResultVO vo) {
		// Only a reply with both success and status 1 claims the reward.
		if (vo.success && vo.status == 1) {
			HDebug.Log("onQuestRewardResult: " + vo.questId);
			KGoogleService.getInstance().ClaimQuestReward(vo.questId);
		}
	}
}
