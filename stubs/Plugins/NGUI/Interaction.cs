// Stand-in for NGUI's controls (UIButtonMessage, UIButtonTween, UIImageButton, UISlider, UIInput): they answer NGUI's events (OnClick, OnPress, OnInput) sent to their object by name.
using UnityEngine;
using AnimationOrTween;

/// <summary>
/// On click, sends functionName to target (its own object when target is unset), with this object as the argument.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName))
        {
            return;
        }
        GameObject go = target != null ? target : gameObject;
        go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>
/// Plays the tweens of tweenTarget (its own object when unset) whose tweenGroup matches: forward on click, or on press and
/// back on release, as trigger says. resetOnPlay starts them from the beginning each time.
/// </summary>
public class UIButtonTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup = 0;
    public Trigger trigger = Trigger.OnClick;
    public bool resetOnPlay = false;

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick)
        {
            Play(true);
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled && trigger == Trigger.OnPress)
        {
            Play(isPressed);
        }
    }

    void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        foreach (UITweener tw in go.GetComponents<UITweener>())
        {
            if (tw.tweenGroup != tweenGroup)
            {
                continue;
            }
            tw.Play(forward);
            if (resetOnPlay)
            {
                tw.Reset();
            }
        }
    }
}

/// <summary>
/// Shows normalSprite on its target sprite, pressedSprite while pressed and hoverSprite while hovered.
/// </summary>
public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;

    void Start()
    {
        if (target == null)
        {
            target = GetComponentInChildren<UISprite>();
        }
        Show(normalSprite);
    }

    void OnHover(bool isOver)
    {
        Show(isOver ? hoverSprite : normalSprite);
    }

    void OnPress(bool pressed)
    {
        Show(pressed ? pressedSprite : normalSprite);
    }

    void Show(string sprite)
    {
        if (enabled && target != null)
        {
            target.spriteName = sprite;
        }
    }
}

/// <summary>
/// A bar filled to sliderValue, from 0 to 1.
/// </summary>
public class UISlider : MonoBehaviour
{
    float mValue = 1f;

    public float sliderValue
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// A text field. Setting text keeps it; typed input (the OnInput message: characters, '\b' deletes the last one)
/// changes it and then calls handler with the new text as the sender.
/// </summary>
public class UIInput : MonoBehaviour
{
    public System.EventHandler handler;

    string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    void OnInput(string input)
    {
        foreach (char c in input)
        {
            if (c == '\b')
            {
                if (mText.Length > 0)
                {
                    mText = mText.Substring(0, mText.Length - 1);
                }
            }
            else
            {
                mText += c;
            }
        }
        if (handler != null)
        {
            handler(mText, System.EventArgs.Empty);
        }
    }
}
