/*
 * Pulses the object's scale forever. Start records the original scale, startAnimotion tweens to
 * the target scale in 1 s, and its completion calls animotionCom, which tweens back and then calls
 * startAnimotion again.
 */
using UnityEngine;

public class BigToSmallLoop : MonoBehaviour
{

	/// <summary>
	/// 放大量
	/// </summary>
	public float targetXScl;
	public float targetYScl;
	public float targetZScl;
	
	private float Xscl;
	private float Yscl;
	private float Zscl;

	// Use this for initialization
	void Start ()
	{
	    Xscl = this.transform.localScale.x;
		Yscl = this.transform.localScale.y;
		Zscl = this.transform.localScale.z;	
		startAnimotion ();	
	}
	
	private void startAnimotion()
	{
		// iTween calls onComplete by method name on this GameObject, so renaming either method
		// breaks the loop. The targets are absolute scales passed to ScaleTo, not amounts added to
		// the current scale.
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", targetXScl, "y",  targetYScl, "z", targetZScl, "time", 1f, "onComplete", "animotionCom", "easeType", iTween.EaseType.easeInOutQuad));
	}

	private void animotionCom()
	{
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", Xscl, "y", Yscl, "z", Zscl, "time", 1f,  "onComplete", "startAnimotion", "easeType", iTween.EaseType.easeInOutQuad));
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
