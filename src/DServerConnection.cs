using System;
using System.Collections;
using System.Collections.Generic;
using Cross;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// Posts the game's requests to the server (ApplicationVO.apiServer + path) as a form with the
/// session fields added, and hands the reply, read into the asked VO, to the callback. A request
/// that fails gets no reply: the connecting spinner stays and MainContainer offers a retry after
/// its timeout. Replies that arrive while connectionEnabled is off (a restart) are dropped.
/// Every reply's hints, player data and error code are passed on as notifications.
/// </summary>
public class DServerConnection : MonoBehaviour
{
	public static bool connectionEnabled = false;
	public static bool enableFTEServer = false;

	private static DServerConnection _instance;

	public static DServerConnection instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("DServerConnection");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<DServerConnection>();
			}
			return _instance;
		}
	}

	public void Post<T>(string url, Dictionary<string, string> fields, CompleteCallBack<T> onComplete, ErrorCallBack onError = null)
	{
		Send(new DRequest<T>(url, fields, onComplete, onError));
	}

	public void Send<T>(DRequest<T> request)
	{
		StartCoroutine(Run(request));
	}

	private IEnumerator Run<T>(DRequest<T> request)
	{
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, string> field in request.fields)
		{
			form.AddField(field.Key, field.Value);
		}
		form.AddField("mobileId", ApplicationVO.mobileId);
		if (!string.IsNullOrEmpty(ApplicationVO.sessionId))
		{
			form.AddField("sessionId", ApplicationVO.sessionId);
		}
		if (request.retry != null && MainContainer._instance != null)
		{
			MainContainer.ShowConnecting(true, request.retry, request.fields);
		}
		WWW www = new WWW(ApplicationVO.apiServer + request.url, form);
		yield return www;
		if (!connectionEnabled)
		{
			yield break;
		}
		T vo;
		try
		{
			if (www.error != null)
			{
				throw new Exception(www.error);
			}
			vo = JsonReader.Deserialize<T>(www.text);
		}
		catch (Exception e)
		{
			Debug.LogWarning("DServerConnection: " + request.fields["action"] + " failed: " + e.Message);
			yield break;
		}
		if (request.retry != null && MainContainer._instance != null)
		{
			MainContainer.ShowConnecting(false, request.retry, request.fields);
		}
		BaseVO reply = vo as BaseVO;
		if (reply != null)
		{
			if (reply.tip != null && reply.tip.Length > 0)
			{
				ApplicationFacade.Instance.SendNotification("server_msg_to_client", reply.tip);
			}
			if (reply.playerInfo != null)
			{
				ApplicationFacade.Instance.SendNotification("userInfoUpdate", reply.playerInfo);
			}
			if (!reply.success)
			{
				ApplicationFacade.Instance.SendNotification("result_error", reply);
				if (request.onError != null && request.onError(JsonReader.Deserialize<ErrorVO>(www.text)))
				{
					yield break;
				}
			}
		}
		request.onComplete(vo);
	}
}
