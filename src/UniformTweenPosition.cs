/*
 * Moves a list of targets together with the tween: each target is placed at its own recorded local
 * position plus the tween's current position. Awake records starting positions for Targets set
 * beforehand, and AddTarget appends to both lists so their indices stay paired.
 */
using UnityEngine;
using System.Collections.Generic;

public class UniformTweenPosition : TweenPosition
{
	public List<GameObject> Targets;
	private List<Vector3> OriginalPos;
	
	void Awake()
	{
		if(OriginalPos == null)
		{
			OriginalPos = new List<Vector3>();
		}
		OriginalPos.Clear();
		foreach(GameObject obj in Targets)
		{
			OriginalPos.Add(obj.transform.localPosition);
		}
	}
	//override TweenPosition
	protected override void OnUpdate(float factor, bool isFinished)
	{
		base.OnUpdate(factor, isFinished);
		UpdateTargets();
	}
	
	protected void UpdateTargets()
	{
		int idx = 0;
		Vector3 off = position;
		foreach(GameObject obj in Targets)
		{
			Vector3 pos = off + OriginalPos[idx];
			obj.transform.localPosition = pos;
			idx ++;
		}
	}
	
	public void AddTarget(GameObject obj)
	{
		Targets.Add(obj);
		if(OriginalPos == null)
		{
			OriginalPos = new List<Vector3>();
		}
		OriginalPos.Add(obj.transform.localPosition);
	}

}
