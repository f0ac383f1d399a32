/*
 * Scales a list of targets together with the tween: each target's recorded local scale is
 * multiplied, component by component, by the tween's current scale. For example, tween scale (2,
 * 2, 1) on an original (0.5, 1, 1) gives (1, 2, 1). Awake records scales for preset Targets, and
 * AddTarget keeps both lists paired.
 */
using UnityEngine;
using System.Collections.Generic;

public class UniformTweenScale : TweenScale
{
	public List<GameObject> Targets;
	private List<Vector3> OriginalScale;
	// Use this for initialization
	void Awake()
	{
		if(OriginalScale == null)
		{
			OriginalScale = new List<Vector3>();
		}
		OriginalScale.Clear();
		foreach(GameObject obj in Targets)
		{
			OriginalScale.Add(obj.transform.localScale);
		}
	}
	void Start()
	{
	}
	//override TweenScale
	protected override void OnUpdate(float factor, bool isFinished)
	{
		base.OnUpdate(factor, isFinished);
		UpdateTargets();
	}
	
	protected void UpdateTargets()
	{
		int idx = 0;
		Vector3 unifyScale = scale;
		foreach(GameObject obj in Targets)
		{
			Vector3 newscale = unifyScale;
			newscale.Scale(OriginalScale[idx]);
			obj.transform.localScale = newscale;
			idx ++;
		}
	}
	
	public void AddTarget(GameObject obj)
	{
		Targets.Add(obj);
		if(OriginalScale == null)
		{
			OriginalScale = new List<Vector3>();
		}
		OriginalScale.Add(obj.transform.localScale);
	}

}
