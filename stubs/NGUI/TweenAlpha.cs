// UI kit stand-in (NGUI): tweens the alpha of the widget on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float alpha
    {
        get
        {
            // Only a widget on this object itself fades here; NGUI's TweenAlpha also fades a
            // UIPanel on the object or a widget in its children.
            UIWidget w = GetComponent<UIWidget>();
            return w != null ? w.alpha : 1f;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        alpha = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = alpha;
        comp.FinishIfInstant();
        return comp;
    }
}
