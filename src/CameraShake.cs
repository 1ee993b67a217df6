/*
 * Shakes this object with random local offsets around the position read in Start. Setting
 * mShakeFlag or calling StartShake picks a shake count and splits mDuration into equal intervals;
 * ShakeCount then re-invokes itself once per interval. StopShake makes the next tick restore the
 * position.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	//震动控制
	public bool mShakeFlag = false;
	public int  mMinCount;
	public int  mMaxCount;
	private int mShakeCount = 0;
	private int mCurShakeIndex = 0;
	public float mShakePower;
	public float mDuration;
	private float mPerShakeTime;
	private Vector3 mCurPos = new Vector3(0f,0f,0f);
	private Vector3 mSavePos = new Vector3(0,0f,0f);
	//结束
	
	// Use this for initialization
	void Start () {
		mCurPos = gameObject.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(mShakeFlag){
			
			StartShake();
		}
		
	}
	
	
	//开始震动
	public void StartShake(){
		mShakeFlag = false;
    	// The integer Random.Range excludes the max: min 3, max 6 gives 3–5; 0.5 s over 5 shakes
    	// is 0.1 s each.
    	mShakeCount = Random.Range (mMinCount,mMaxCount);
		mPerShakeTime = mDuration / mShakeCount;
		mCurShakeIndex = 0;
		Invoke("ShakeCount",mPerShakeTime);
	}
	
	public void StopShake(){
		mCurShakeIndex = mShakeCount;
	}
	
	
	private void ShakeCount(){
		if(mCurShakeIndex >= mShakeCount ){
			transform.localPosition = mCurPos;
		}else{
			// Each axis is offset within ±mShakePower from mCurPos, not from the last shake, so it
			// never drifts.
			mSavePos.x = Random.Range(-mShakePower,mShakePower);
			mSavePos.y = Random.Range(-mShakePower,mShakePower);
			mSavePos.z = Random.Range(-mShakePower,mShakePower);
			transform.localPosition = mCurPos + mSavePos;
			mCurShakeIndex ++;
			Invoke("ShakeCount",mPerShakeTime);
		}
	}
	
}
