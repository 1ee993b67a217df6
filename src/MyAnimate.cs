/*
 * Base for the staged screen animations. Subclasses address their objects by index into mObjects
 * and read per-step durations from stepTime. Each exchange method reuses or adds one NGUI tween
 * component on the object, sets new from, to, duration and delay values, and returns the tween for
 * further tweaks. Each End method disables that component and writes the final value directly,
 * which is how a skipped sequence snaps to its end. initObjeState runs once, from Start.
 */
using UnityEngine;

public abstract class MyAnimate : MonoBehaviour
{
	public GameObject[] mObjects;
	public float[] stepTime;
	UIWidget mWidget;
	UIPanel mPanel;


	public bool mIsEnd=false;

	void Start()
	{
		initObjeState();
	}

	void OnEnable()
	{

	}


	public void setAlpha(GameObject obj,float value)
	{
		// Prefers a UIPanel on the object itself, and otherwise takes the first UIWidget found on
		// it or its children. If neither exists, nothing changes.
		mPanel = obj.GetComponent<UIPanel>();
		// mWidget is cleared when a panel is found, so only this panel is faded.
		mWidget = null;
		if(mPanel == null)
		{
			mWidget = obj.GetComponentInChildren<UIWidget>();
		}
		if( mWidget != null)
		{
			mWidget.alpha = value;
		}
		else if(mPanel != null)
		{
			mPanel.alpha = value;
		}
	}


	public TweenAlpha exchangeAlpha(int name , float cur , float dst , float time,float delay)
	{
		// Each object keeps a single TweenAlpha, so a later call on the same index overrides an
		// earlier one that is still running.
		TweenAlpha clip = mObjects[name].GetComponent<TweenAlpha>();
		if(clip == null)
		{
			clip = mObjects[name].AddComponent<TweenAlpha>();
		}
		clip.Reset();
		clip.enabled = true;
		clip.from = cur;
		clip.to = dst;
		clip.duration = time;
		clip.delay = delay;
		// Only this helper forces Style.Once. The scale, rotation and position helpers keep
		// whatever style the reused component already has.
		clip.style = UITweener.Style.Once ;

		return clip;
	}


	public void  EndExchangeAlpha(int name , float dst)
	{
		TweenAlpha clip = mObjects[name].GetComponent<TweenAlpha>();
		if(clip!= null)
		{
			// The tween is disabled first so it stops writing alpha and cannot overwrite the value
			// set next.
			clip.enabled = false;
		}
		setAlpha(mObjects[name],dst);
	}

	public TweenScale exchangeScale(int name , Vector3 cur , Vector3 dst , float time ,float delay)
	{
		TweenScale clip = mObjects[name].GetComponent<TweenScale>();
		if(clip == null)
		{
			clip = mObjects[name].AddComponent<TweenScale>();
		}
		clip.Reset();
		clip.enabled = true;
		clip.from = cur;
		clip.to = dst;
		clip.duration = time;
		clip.delay = delay;

		return clip;
	}
	

	public void  EndExchangeScale(int name , Vector3 dst)
	{
		TweenScale clip = mObjects[name].GetComponent<TweenScale>();
		if(clip!= null)
		{
			clip.enabled = false;
		}
		mObjects[name].transform.localScale = dst;
	}

	public TweenRotation exchangeRotate(int name , Vector3 cur , Vector3 dst , float time ,float delay)
	{
		TweenRotation clip = mObjects[name].GetComponent<TweenRotation>();
		if(clip == null)
		{
			clip = mObjects[name].AddComponent<TweenRotation>();
		}
		clip.Reset();
		clip.enabled = true;
		clip.from = cur;
		clip.to = dst;
		clip.duration = time;
		clip.delay = delay;
		
		return clip;
	}
	
	
	/// <summary>
	/// Like the other End methods this stops the tween and sets the final rotation, dst in Euler angles.
	/// </summary>
	public void  EndExchangeRotate(int name , Vector3 dst)
	{
		TweenRotation clip = mObjects[name].GetComponent<TweenRotation>();
		if(clip!= null)
		{
			clip.enabled = false;
		}
		mObjects[name].transform.localRotation = Quaternion.Euler(dst);
	}

	public TweenPosition exchangePosition(int name , Vector3 cur , Vector3 dst , float time ,float delay)
	{
		TweenPosition clip = mObjects[name].GetComponent<TweenPosition>();
		if(clip == null)
		{
			clip = mObjects[name].AddComponent<TweenPosition>();
		}
		clip.Reset();
		clip.enabled = true;
		clip.from = cur;
		clip.to = dst;
		clip.duration = time;
		clip.delay = delay;
		return clip;
	}
	

	public void  EndExchangePosition(int name , Vector3 dst)
	{
		TweenPosition clip = mObjects[name].GetComponent<TweenPosition>();
		if(clip!= null)
		{
			clip.enabled = false;
		}
		mObjects[name].transform.localPosition = dst;
	}

	public void startEffect(int name)
	{
		// Objects without an Animation component are left alone. Otherwise the clip is rewound
		// before the object is activated.
		Animation clip = mObjects[name].GetComponent<Animation>();
		if(clip == null)
			return;
		clip.Rewind();
		clip.gameObject.SetActive(true);
	}

	/// <summary>
	/// Called once from Start. It must put every animated object into the start state that the
	/// steps tween from.
	/// </summary>
	public abstract void initObjeState ()  ;

	/// <summary>
	/// Starts the timed sequence. endAnimate must be able to run at any point and still leave the
	/// final layout.
	/// </summary>
	public abstract void startAnimate ()  ;

	public abstract void endAnimate ()  ;


}
