// Stand-in for NGUI's tweens (UITweener and TweenPosition/Scale/Rotation/Alpha): values move over stand-in time, nothing is drawn.
using UnityEngine;

/// <summary>
/// Base of components whose time step ignores Time.timeScale.
/// </summary>
public class IgnoreTimeScale : MonoBehaviour
{
    protected float UpdateRealTimeDelta()
    {
        return Time.unscaledDeltaTime;
    }
}

/// <summary>
/// Moves its factor from 0 to 1 (or back) over duration after delay while enabled, and hands the eased value to OnUpdate.
/// A Once tween disables itself at its end, then calls onFinished and sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UITweener : IgnoreTimeScale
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

    public OnFinished onFinished;
    public Method method = Method.Linear;
    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    public int tweenGroup = 0;
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool mStarted = false;
    float mDelayLeft = 0f;
    float mAmountPerDelta = 1f;
    float mFactor = 0f;

    float amountPerDelta
    {
        get
        {
            float step = duration > 0f ? 1f / duration : 1000f;
            return mAmountPerDelta < 0f ? -step : step;
        }
    }

    protected virtual void Update()
    {
        float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f)
            {
                return;
            }
            delta = -mDelayLeft;
            mDelayLeft = 0f;
        }

        mAmountPerDelta = amountPerDelta;
        mFactor += mAmountPerDelta * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f)
            {
                mFactor -= Mathf.Floor(mFactor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (mAmountPerDelta > 0f ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            // Disabled before the callbacks, so a callback that plays the tween again keeps it running.
            enabled = false;
            if (onFinished != null)
            {
                onFinished(this);
            }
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

    /// <summary>
    /// Applies the Method easing and animationCurve to factor, then hands the value to OnUpdate.
    /// </summary>
    protected void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseIn)
        {
            val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
        }
        else if (method == Method.EaseOut)
        {
            val = Mathf.Sin(0.5f * Mathf.PI * val);
        }
        else if (method == Method.EaseInOut)
        {
            val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
        }
        else if (method == Method.BounceIn)
        {
            val = 1f - Bounce(1f - val);
        }
        else if (method == Method.BounceOut)
        {
            val = Bounce(val);
        }
        if (animationCurve != null)
        {
            val = animationCurve.Evaluate(val);
        }
        OnUpdate(val, isFinished);
    }

    /// <summary>
    /// Rises from 0 to 1 in bounces that settle at the end.
    /// </summary>
    static float Bounce(float val)
    {
        if (val < 1f / 2.75f)
        {
            return 7.5625f * val * val;
        }
        if (val < 2f / 2.75f)
        {
            val -= 1.5f / 2.75f;
            return 7.5625f * val * val + 0.75f;
        }
        if (val < 2.5f / 2.75f)
        {
            val -= 2.25f / 2.75f;
            return 7.5625f * val * val + 0.9375f;
        }
        val -= 2.625f / 2.75f;
        return 7.5625f * val * val + 0.984375f;
    }

    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward)
        {
            mAmountPerDelta = -mAmountPerDelta;
        }
        enabled = true;
    }

    /// <summary>
    /// Back to the start of the current direction: the delay runs again and the start value is applied.
    /// </summary>
    public void Reset()
    {
        mStarted = false;
        mFactor = mAmountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>
    /// Gets or adds a T on go, restarts it from the beginning over duration and enables it.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.mAmountPerDelta);
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished = null;
        comp.enabled = true;
        return comp;
    }
}

/// <summary>
/// Moves the local position from from to to.
/// </summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

/// <summary>
/// Scales the local scale from from to to.
/// </summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        return comp;
    }
}

/// <summary>
/// Turns the local rotation between the Euler angles from and to.
/// </summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
        comp.from = go.transform.localRotation.eulerAngles;
        comp.to = rot.eulerAngles;
        return comp;
    }
}

/// <summary>
/// Fades the alpha of the UIPanel on this object or, when it has none, of the first widget in it or its children.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float value = Mathf.Lerp(from, to, factor);
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.alpha = value;
            return;
        }
        UIWidget widget = GetComponentInChildren<UIWidget>();
        if (widget != null)
        {
            widget.alpha = value;
        }
    }
}
