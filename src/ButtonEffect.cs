/*
 * On start, gives the object an NGUI press-and-click scale animation. A press group shrinks it to
 * 0.85 of its size in 0.2 seconds, and a click group plays two chained scale tweens. Each
 * UIButtonTween drives the TweenScale components that share its tweenGroup number.
 */
using UnityEngine;

public class ButtonEffect : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

        // Nothing is added if the object already has a UIButtonTween, so a second ButtonEffect on
        // the same object does not stack more tweens.
        if (this.gameObject != null && this.gameObject.GetComponent<UIButtonTween>() == null)
        {

            var l_uiButtonTween = this.gameObject.AddComponent<UIButtonTween>();
            if (l_uiButtonTween != null)
            {

                l_uiButtonTween.tweenGroup = (int)EFFECTNAME.PRESS;
                l_uiButtonTween.tweenTarget = this.gameObject;
                l_uiButtonTween.trigger = AnimationOrTween.Trigger.OnPress;

            }

            var l_tweenScale = this.gameObject.AddComponent<TweenScale>();
            if (l_tweenScale != null)
            {

                l_tweenScale.method = UITweener.Method.EaseInOut;
                l_tweenScale.duration = 0.2f;
                l_tweenScale.tweenGroup = (int)EFFECTNAME.PRESS;
                l_tweenScale.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
                l_tweenScale.from = new Vector3(1, 1, 1);
                l_tweenScale.to = new Vector3(0.85f, 0.85f, 0.85f);

            }
            /*------------------------------*/
            l_uiButtonTween = this.gameObject.AddComponent<UIButtonTween>();
            if (l_uiButtonTween != null)
            {
                // resetOnPlay makes each click restart the click tweens from their beginning.
                l_uiButtonTween.tweenGroup = (int)EFFECTNAME.CLICK;
                l_uiButtonTween.tweenTarget = this.gameObject;
                l_uiButtonTween.trigger = AnimationOrTween.Trigger.OnClick;
                l_uiButtonTween.resetOnPlay = true;

            }

            var l_tweenScale2 = this.gameObject.AddComponent<TweenScale>();
            if (l_tweenScale2 != null)
            {

                l_tweenScale2.method = UITweener.Method.EaseInOut;
                // Click sequence: after a 0.3 s wait the scale grows from 0.9 to 1.2 over 0.8 s,
                // ending at 1.1 s.
                l_tweenScale2.delay =0.3f ;
                l_tweenScale2.duration = 0.8f;
                l_tweenScale2.tweenGroup = (int)EFFECTNAME.CLICK;
                l_tweenScale2.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
                l_tweenScale2.from = new Vector3(0.9f, 0.9f, 0.9f);
                l_tweenScale2.to = new Vector3(1.2f, 1.2f, 1.2f);

            }

            var l_tweenScale3 = this.gameObject.AddComponent<TweenScale>();
            if (l_tweenScale3 != null)
            {

                l_tweenScale3.method = UITweener.Method.BounceIn;
                // The settle tween starts at 1.3 s, 0.2 s after the grow tween ends, and bounces
                // from 1.2 back to 1. The out-tangent of 1.4 on the first key gives the curve a
                // steeper start.
                l_tweenScale3.delay = 1.3f;
                l_tweenScale3.duration = 0.8f;
                l_tweenScale3.tweenGroup = (int)EFFECTNAME.CLICK;
                l_tweenScale3.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1.4f), new Keyframe(1f, 1f, 0f, 0f));
                l_tweenScale3.from = new Vector3(1.2f, 1.2f, 1.2f);
                l_tweenScale3.to = new Vector3(1f, 1f, 1f);

            }
        }
    }

}
