/*
 * Rolls a number display from mCurValue to mDestValue, then floats mDisValue upward, fades the
 * panel and destroys the object. Start fills both controllers, sizes the current number to
 * mDestValue's length, places the difference at the current number's bounds and hides it. 0.8 s
 * later beginChange starts the roll; when it ends, onChangeEnd shows the difference, tweens it 88
 * units up and starts the fade after 1 s.
 */
using UnityEngine;

public class BattleValueChange : MonoBehaviour {
	
	public string	mCurValue;
	public string	mDestValue;
	public string	mDisValue;
	
	private UIPanel	mPanel = null;
	
	public NumberController mCurContrl;
	public NumberController mDisContrl;

	// Use this for initialization
	void Start () {
		mPanel = GetComponent<UIPanel>();
		mCurContrl.mNumberValue = mCurValue;
		mDisContrl.mNumberValue = mDisValue;
		mCurContrl.resetNumber(mDestValue.Length,mCurValue);
		mDisContrl.init();
		Vector3 pos = mDisContrl.transform.localPosition;
		pos.x = mCurContrl.mNumberBounds.x ; 
		mDisContrl.transform.localPosition = pos;
		mDisContrl.gameObject.SetActive(false);
		Invoke("beginChange",0.8f);
	}
	
	//开始数字滚动
	private void beginChange(){
		mCurContrl.mEveryNumberChangeTime = 0.2f;
		mCurContrl.changeToNumber(mDestValue);
		mCurContrl.onEndCall = onChangeEnd;
	}
	//数字滚动结束
	private void onChangeEnd(){
		mDisContrl.gameObject.SetActive(true);
		TweenPosition	tp = mDisContrl.gameObject.AddComponent<TweenPosition>();
		if(tp){
			tp.from = new Vector3(  mDisContrl.transform.localPosition.x , mDisContrl.transform.localPosition.y ,  mDisContrl.transform.localPosition.z );
			tp.to = new Vector3(  mDisContrl.transform.localPosition.x , mDisContrl.transform.localPosition.y + 88 ,  mDisContrl.transform.localPosition.z );
			tp.method = UITweener.Method.EaseOut;
			tp.Play(true);
		}
		Invoke("alphaOut",1.0f);
	}
	
	private void alphaOut(){
		if(mPanel.alpha > 0){
			// Each 0.03 s step takes 0.03 alpha, so a full panel fades in about 34 steps, roughly
			// one second.
			mPanel.alpha -= 0.03f;
			Invoke("alphaOut",0.03f);	
		}else{
			Invoke("deleteSelf",0f);
		}
	}
	
	private void deleteSelf(){
		Object.Destroy(this.gameObject);
	}
}
