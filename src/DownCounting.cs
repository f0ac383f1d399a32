using System;
using UnityEngine;

/// <summary>
/// Counts timeSecs down by one each second while it is above zero and raises updateHandler after
/// each step, so the last event comes at zero.
/// </summary>
public class DownCounting : MonoBehaviour
{
	public event EventHandler<SimpleEventArgs> updateHandler;

	private int secs;
	private float elapsed;

	public int timeSecs
	{
		get { return secs; }
		set
		{
			secs = value;
			elapsed = 0f;
		}
	}

	void Update()
	{
		if (secs <= 0)
		{
			return;
		}
		elapsed += Time.deltaTime;
		while (elapsed >= 1f && secs > 0)
		{
			elapsed -= 1f;
			secs--;
			if (updateHandler != null)
			{
				updateHandler(this, new SimpleEventArgs(secs));
			}
		}
	}
}
