/*
 * A pulsing hint: enabling it plays the scale tween forward and toggles a child position tween.
 * Each time the position tween finishes, OnPingpongOver toggles it again, until it has finished 10
 * times or the hint was clicked, and then plays the scale tween backward.
 */
using UnityEngine;

public class MinderView : MonoBehaviour {

	TweenScale aniScale;
	TweenPosition aniPosition;

	int nCount;
    bool bStop;

    public MinderView()
    {
    }

	void Awake () {
		aniScale = GetComponent<TweenScale>();
		aniPosition = GetComponentInChildren<TweenPosition>();
		// The callback is bound by the method name string, so renaming OnPingpongOver breaks the
		// loop.
		aniPosition.eventReceiver = gameObject;
		aniPosition.callWhenFinished = "OnPingpongOver";
        
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        bStop = true;
	}

	void OnEnable()
	{
        bStop = false;
		nCount = 0;
        aniScale.Play(true);
        aniPosition.Toggle();
    }

	void OnDisable()
	{
	}

	public void OnPingpongOver()
	{
		// Once bStop is true, the short circuit skips the increment. Without a click, the tenth
		// finish ends the loop.
		if (bStop || ++nCount == 10)
		{
			aniScale.Play(false);
			return;
        }
        aniPosition.Toggle();
	}

    public void ShowTip()
    {
        gameObject.SetActive(true);
    }
}
