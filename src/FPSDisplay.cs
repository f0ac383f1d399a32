using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Measures the frame rate and runs delayed calls (SetTimeout, in milliseconds) from a hidden
/// object that lives across scenes.
/// </summary>
public class FPSDisplay : MonoBehaviour
{
	public static bool showFPSInDebug = false;
	public static float currentFps = 30f;

	private static FPSDisplay _instance;
	private readonly List<KeyValuePair<float, Action>> timeouts = new List<KeyValuePair<float, Action>>();

	public static void SetTimeout(int milliseconds, Action callback)
	{
		if (_instance == null)
		{
			GameObject go = new GameObject("FPSDisplay");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<FPSDisplay>();
		}
		_instance.timeouts.Add(new KeyValuePair<float, Action>(Time.realtimeSinceStartup + milliseconds / 1000f, callback));
	}

	void Update()
	{
		if (Time.deltaTime > 0)
		{
			currentFps = 1f / Time.deltaTime;
		}
		foreach (KeyValuePair<float, Action> t in timeouts.ToArray())
		{
			if (t.Key <= Time.realtimeSinceStartup)
			{
				timeouts.Remove(t);
				t.Value();
			}
		}
	}
}
