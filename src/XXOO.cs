/*
 * A UIPanel subclass whose constructor, Start and setContent have empty bodies.
 */
using UnityEngine;

public class XXOO : UIPanel {

	public XXOO()
	{
	}

	void Start () {
	}

	public void setContent(string vo)
	{
	}
}
