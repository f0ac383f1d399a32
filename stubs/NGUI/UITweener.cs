// UI kit stand-in (NGUI): the base of the tweens, which move their values over the frames and call back when done.
using AnimationOrTween;
using UnityEngine;

/// <summary>
/// Each frame it moves its factor from 0 to 1 (or back) over duration seconds after delay, shaped by method, once,
/// looping or ping-ponging; when a Once tween ends it disables itself and calls onFinished and callWhenFinished on eventReceiver.
/// </summary>
public class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public delegate void OnFinished(UITweener tween);

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public bool steeperCurves;
    [System.NonSerialized] public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    bool mStarted;
    float mWait;
    float mFactor;
    float mSign = 1f;

    float amountPerDelta
    {
        get { return mSign * (duration > 0f ? 1f / duration : 1000f); }
    }

    public Direction direction
    {
        get { return mSign < 0f ? Direction.Reverse : Direction.Forward; }
    }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mWait = delay;
        }
        if (mWait > 0f)
        {
            mWait -= delta;
            if (mWait > 0f) return;
            delta = -mWait;
            mWait = 0f;
        }
        mFactor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            mFactor = Mathf.Repeat(mFactor, 1f);
        }
        else if (style == Style.PingPong)
        {
            while (mFactor > 1f || mFactor < 0f)
            {
                mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
                mSign = -mSign;
            }
        }
        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (onFinished != null) onFinished(this);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    /// <summary>Applies the tween at factor (0 start, 1 end), shaped by method.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float f = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn:
                f = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f));
                if (steeperCurves) f *= f;
                break;
            case Method.EaseOut:
                f = Mathf.Sin(0.5f * Mathf.PI * f);
                if (steeperCurves) f = 1f - (1f - f) * (1f - f);
                break;
            case Method.EaseInOut:
                f = f - Mathf.Sin(2f * Mathf.PI * f) / (2f * Mathf.PI);
                break;
            case Method.BounceIn:
                f = Bounce(f);
                break;
            case Method.BounceOut:
                f = 1f - Bounce(1f - f);
                break;
        }
        OnUpdate(f, isFinished);
    }

    static float Bounce(float f)
    {
        if (f < 1f / 2.75f) return 7.5625f * f * f;
        if (f < 2f / 2.75f) return 7.5625f * (f -= 1.5f / 2.75f) * f + 0.75f;
        if (f < 2.5f / 2.75f) return 7.5625f * (f -= 2.25f / 2.75f) * f + 0.9375f;
        return 7.5625f * (f -= 2.625f / 2.75f) * f + 0.984375f;
    }

    /// <summary>Shows the tween at the shaped factor; a plain UITweener keeps time and calls back but moves nothing.</summary>
    protected virtual void OnUpdate(float factor, bool isFinished)
    {
    }

    /// <summary>Plays forward (or in reverse) from where it stands.</summary>
    public void Play(bool forward)
    {
        mSign = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Goes back to the start of its direction and shows it; the delay counts again.</summary>
    public void Reset()
    {
        mStarted = false;
        mFactor = mSign < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void ResetToBegin()
    {
        Reset();
    }

    /// <summary>Plays back the other way from where it stands.</summary>
    public void Toggle()
    {
        mSign = mFactor > 0f ? -mSign : 1f;
        enabled = true;
    }

    /// <summary>The tween of type T on go (added when missing), set to play once forward from the start over duration.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mSign = 1f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished = null;
        comp.enabled = true;
        return comp;
    }

    protected void FinishIfInstant()
    {
        if (duration > 0f) return;
        Sample(1f, true);
        enabled = false;
    }
}
