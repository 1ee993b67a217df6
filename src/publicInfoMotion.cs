/*
 * Opens and closes a panel with an animation. A middle piece scales horizontally between 0.07 and
 * full width, while a left and a right piece slide apart or together. StartAnim hides content,
 * runs the opening tweens, and shows content when the middle tween finishes. backOverAnim reverses
 * the tweens. When it finishes, its callback hides everything, clears piMotion and
 * GameData.AnnoInfos, and destroys the object. backOverAnim relies on tweens already created by
 * Start or StartAnim.
 */
using UnityEngine;

public class publicInfoMotion:MonoBehaviour{
	public static GameObject piMotion;
	public GameObject mid;
	public GameObject left;
	public GameObject right;
	public GameObject content;
	private TweenScale mt;
	private TweenPosition lt;
	private TweenPosition rt;
	private bool mIsEnd = false;
	// Use this for initialization
	void Start () {
		// The tweens are also added lazily in StartAnim, so whichever of Start and StartAnim runs
		// first creates them.
		if(mt == null){
			mt = mid.AddComponent<TweenScale>();
		}
		if(lt == null){
			lt = left.AddComponent<TweenPosition>();
		}	
		if(rt == null){
			rt = right.AddComponent<TweenPosition>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// 开始动画
	/// </summary>
	public void StartAnim(){
		content.SetActive(false);
		if(mt == null){
			mt = mid.AddComponent<TweenScale>();
		}
		if(lt == null){
			lt = left.AddComponent<TweenPosition>();
		}	
		if(rt == null){
			rt = right.AddComponent<TweenPosition>();
		}

		mt.from = new Vector3(0.07f,1.0f,1.0f);
		mt.to = new Vector3(1.0f,1.0f,1.0f);
		mt.method = UITweener.Method.EaseOut;
		mt.duration = 0.5f;
		mt.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		// Reset returns the tween to its start before it is re-enabled, so each opening begins
		// from the narrow state.
		mt.Reset();
		// Only the middle tween gets a finish callback. The side tweens use the same 0.5 second
		// duration, so they end at the same time.
		mt.onFinished = tweenOver_Start;
		mt.enabled = true;
		
		
		lt.from = new Vector3(-45.0f,0,0);
		lt.to = new Vector3(-550.0f,0,0);
		lt.method = UITweener.Method.EaseOut;
		lt.duration = 0.5f;
		lt.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		lt.Reset();
		lt.enabled = true;
		
		rt.from = new Vector3(45.0f,0,0);
		rt.to = new Vector3(550.0f,0,0);
		rt.method = UITweener.Method.EaseOut;
		rt.duration = 0.5f;
		rt.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		rt.Reset();
		rt.enabled = true;
		
		mid.SetActive(true);
		left.SetActive(true);
		right.SetActive(true);
		gameObject.SetActive(true);
		// mIsEnd stays false until tweenOver_Start runs, so isAnimateEnd reports whether the
		// opening has finished.
		mIsEnd = false;
	}

	/// <summary>
	/// 返回动画
	/// </summary>
	public void backOverAnim(){
		content.SetActive(false);
		mt.from = new Vector3(1.0f,1.0f,1.0f);
		mt.to = new Vector3(0.07f,1.0f,1.0f);
		mt.method = UITweener.Method.EaseOut;
		mt.duration = 0.5f;
		mt.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		mt.Reset();
		mt.onFinished = tweenOver_End;
		mt.enabled = true;
		
		
		lt.from = new Vector3(-550.0f,0,0);
		lt.to = new Vector3(-45.0f,0,0);
		lt.method = UITweener.Method.EaseOut;
		lt.duration = 0.5f;
		lt.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		lt.Reset();
		lt.enabled = true;
		
		rt.from = new Vector3(550.0f,0,0);
		rt.to = new Vector3(45.0f,0,0);
		rt.method = UITweener.Method.EaseOut;
		rt.duration = 0.5f;
		rt.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		rt.Reset();
		rt.enabled = true;

	}

	public void tweenOver_Start(UITweener tw){
		content.SetActive(true);
		mIsEnd = true;
	}
	public void tweenOver_End(UITweener tw){
		gameObject.SetActive(false);
		mid.SetActive(false);
		left.SetActive(false);
		right.SetActive(false);
		content.SetActive(false);
		piMotion = null;
		GameData.AnnoInfos = null;
		GameObject.Destroy(gameObject);
	}

	public bool isAnimateEnd(){
		return mIsEnd;
	}
}
