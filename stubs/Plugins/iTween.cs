// Stand-in for iTween: MoveTo, RotateTo, ScaleTo and ValueTo over stand-in time, with the onupdate and oncomplete messages the game uses.
using UnityEngine;
using System.Collections;

/// <summary>
/// One running tween on the object it moves. A new tween of the same kind on an object replaces the one running there.
/// At the end it removes itself and sends oncomplete to its object.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutQuad,
        easeOutExpo,
    }

    enum Kind
    {
        Move,
        Rotate,
        Scale,
        Value,
    }

    Kind mKind;
    Hashtable mArgs;
    bool mStarted;
    bool mDone;
    float mTime;
    float mElapsed;
    EaseType mEase;
    Vector3 mFrom;
    Vector3 mTo;
    float mFromValue;
    float mToValue;

    /// <summary>
    /// Pairs of name and value; names are matched without case.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[((string)args[i]).ToLower()] = args[i + 1];
        }
        return hash;
    }

    /// <summary>
    /// Moves the world position to position over time seconds.
    /// </summary>
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Launch(target, Kind.Move, Hash("position", position, "time", time));
    }

    /// <summary>
    /// Turns to the world Euler angles rotation over time seconds, each axis the short way round.
    /// </summary>
    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        Launch(target, Kind.Rotate, Hash("rotation", rotation, "time", time));
    }

    /// <summary>
    /// Scales to x, y, z (each one left out keeps its axis).
    /// </summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Scale, args);
    }

    /// <summary>
    /// Runs a number from "from" to "to", sending it to onupdate on the object each frame.
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Value, args);
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.mKind == kind && !old.mDone)
            {
                old.mDone = true;
                Destroy(old);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.mKind = kind;
        tween.mArgs = args;
    }

    float Number(string key, float otherwise)
    {
        return mArgs.ContainsKey(key) ? System.Convert.ToSingle(mArgs[key]) : otherwise;
    }

    void Begin()
    {
        mStarted = true;
        mTime = Number("time", 1f);
        mEase = mArgs.ContainsKey("easetype") ? (EaseType)mArgs["easetype"] : EaseType.easeOutExpo;
        switch (mKind)
        {
            case Kind.Move:
                mFrom = transform.position;
                mTo = (Vector3)mArgs["position"];
                break;
            case Kind.Rotate:
                mFrom = transform.eulerAngles;
                mTo = (Vector3)mArgs["rotation"];
                break;
            case Kind.Scale:
                mFrom = transform.localScale;
                mTo = new Vector3(Number("x", mFrom.x), Number("y", mFrom.y), Number("z", mFrom.z));
                break;
            case Kind.Value:
                mFromValue = Number("from", 0f);
                mToValue = Number("to", 0f);
                break;
        }
    }

    void Update()
    {
        if (mDone)
        {
            return;
        }
        if (!mStarted)
        {
            Begin();
        }
        mElapsed += Time.deltaTime;
        float p = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
        Apply(Ease(p));
        if (p < 1f)
        {
            return;
        }
        mDone = true;
        Destroy(this);
        if (mArgs.ContainsKey("oncomplete"))
        {
            gameObject.SendMessage((string)mArgs["oncomplete"], SendMessageOptions.DontRequireReceiver);
        }
    }

    float Ease(float p)
    {
        switch (mEase)
        {
            case EaseType.easeInOutQuad:
                return p < 0.5f ? 2f * p * p : -1f + (4f - 2f * p) * p;
            case EaseType.easeOutExpo:
                return p >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * p);
            default:
                return p;
        }
    }

    void Apply(float e)
    {
        switch (mKind)
        {
            case Kind.Move:
                transform.position = Vector3.Lerp(mFrom, mTo, e);
                break;
            case Kind.Rotate:
                transform.eulerAngles = new Vector3(Mathf.LerpAngle(mFrom.x, mTo.x, e), Mathf.LerpAngle(mFrom.y, mTo.y, e), Mathf.LerpAngle(mFrom.z, mTo.z, e));
                break;
            case Kind.Scale:
                transform.localScale = Vector3.Lerp(mFrom, mTo, e);
                break;
            case Kind.Value:
                if (mArgs.ContainsKey("onupdate"))
                {
                    gameObject.SendMessage((string)mArgs["onupdate"], Mathf.Lerp(mFromValue, mToValue, e), SendMessageOptions.DontRequireReceiver);
                }
                break;
        }
    }
}
