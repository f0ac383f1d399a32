/*
 * Creates a parallax effect by shifting numbered child layers according to changes in device tilt.
 * Each frame stores Input.acceleration in a 10-slot ring buffer and compares the average of the
 * latest 5 samples with the average of the 5 before them. It scales that difference by
 * offsetSensitive and adds it to an offset that decays 5% per frame and is clamped to [-1, 1].
 * Layer i then moves from its start position by offset × layerScales[i] × margin, so layer 0 moves
 * the most.
 */
using UnityEngine;
using System;

public class PerspectiveLayer : MonoBehaviour {

	class LayerData
	{
		public GameObject obj;
		public Vector3 pos;
	};
	private LayerData[] layers;
	/// <summary>
	/// Movement factor per layer index; only indices 0 to 3 have one.
	/// </summary>
	private float[] layerScales = {1.0f, 0.6f, 0.3f, 0.1f};

	public Vector2 margin = new Vector2(100, 100);

	private Vector2 offsetPos = Vector2.zero;
	public Vector2 offsetSensitive = new Vector2(40, 30);
	private Vector2 frameAcc = Vector2.zero;
	
	public bool InvertAcc;

	// smooth accelerometer data 
	private const int MaxHistory = 10;
	private Vector3[] frameAccHistory = new Vector3[MaxHistory];
	private int currHistoryIndex = 0;

	// Use this for initialization
	void Start () {
		int childCount = gameObject.transform.GetChildCount();
		if ( childCount > 0)
		{
			layers = new LayerData[childCount];
		}
		for(int i = 0; i < childCount; i++)
		{
			GameObject child = gameObject.transform.GetChild(i).gameObject;
			int n = childCount;
			// Only children named "0" to "childCount-1" become layers; any other child leaves a null slot
			// that UpdateLayers skips.
			if (Int32.TryParse(child.name, out n))
			{
				if (n < childCount)
				{
					layers[n] = new LayerData();
					layers[n].obj = child;
					layers[n].pos = child.transform.localPosition;
				}
			}
		}

		for (int i=0; i<MaxHistory; i++) frameAccHistory[i] = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		// The decay draws the layers back to rest once the tilt stops changing.
		offsetPos *= 0.95f;
		// The index grows every frame and the modulo maps it into the ring.
		frameAccHistory[++currHistoryIndex%MaxHistory] = Input.acceleration;

		// get cur and prev average 
		int numAvg = 5;
		Vector3 curAvgAcc = Vector3.zero;
		for (int i=0; i<numAvg; i++) curAvgAcc += frameAccHistory[(currHistoryIndex-i+MaxHistory)%MaxHistory];
		curAvgAcc /= (float)numAvg;
		Vector3 prevAvgAcc = Vector3.zero;
		// These are the five oldest slots, e.g. with the current slot at 7 the current average
		// uses 7, 6, 5, 4, 3 and this one uses 8, 9, 0, 1, 2.
		for (int i=0; i<numAvg; i++) prevAvgAcc += frameAccHistory[(currHistoryIndex+i+1+MaxHistory)%MaxHistory];
		prevAvgAcc /= (float)numAvg;

		Vector3 frameAccDiff = curAvgAcc-prevAvgAcc;

		// Swaps the device's x and y axes.
		if (InvertAcc)
		{
			frameAcc.x = frameAccDiff.y;
			frameAcc.y = -frameAccDiff.x;	
		}
		else
		{
			frameAcc.x = frameAccDiff.x;
			frameAcc.y = -frameAccDiff.y;
		}
		frameAcc.Scale(offsetSensitive);
		offsetPos += frameAcc * Time.deltaTime;
		// Clamping keeps each layer within its margin times its scale, e.g. at most 100 units for
		// layer 0.
		offsetPos.x = Mathf.Clamp(offsetPos.x, -1, 1);
		offsetPos.y = Mathf.Clamp(offsetPos.y, -1, 1);

		UpdateLayers();
	}

	void UpdateLayers()
	{
		for (int i = 0; i < layers.Length; i++) {
			if (layers[i] == null)
				continue;
			Vector3 pos = Vector3.zero;
			pos.x = offsetPos.x * layerScales[i] * margin.x;
			pos.y = offsetPos.y * layerScales[i] * margin.y;
			layers[i].obj.transform.localPosition = layers[i].pos + pos;
		}
	}
}
