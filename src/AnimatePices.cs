/*
 * Plays a frame-by-frame animation on the attached UITexture, swapping its texture every aniTime
 * seconds after StartAni runs (Start schedules it after 0.1 s). Frames are requested lazily by
 * index through ResManager, and the callback onLoadOK stores them in mPices.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 序列帧动画，由碎片图片组成
/// </summary>
public class AnimatePices : MonoBehaviour {
	public string resPath;
	public int picCount;
	public float aniTime;
	Texture2D[] mPices;
	bool mResFlag;
	UITexture tex;
	void Start () {
		mPices = new Texture2D[picCount];
		tex= GetComponent<UITexture>();
		Invoke ("StartAni", 0.1f);
		// Slot 0 reuses the texture already shown, so frame 0 never needs a load.
		mPices[0] = tex.mainTexture as Texture2D;
	}
	
	IEnumerator loadPices()
	{
		mPices = new Texture2D[picCount];
		for(int i=0;i<picCount;i++)
		{
			mPices[i] = Resources.Load(resPath+i.ToString()) as Texture2D;
			yield return mPices[i];
		}
		StartAni();
	}
	
	Texture2D loadPices(int index)
	{
		// A missing frame starts an asynchronous load and null is returned now; onLoadOK fills the
		// slot later, receiving index as parm[0].
		if (mPices[index] == null) {
			ResManager.createRes("WXQY/assets/picAni.data", resPath+index.ToString(), "kaichang/out/"+resPath+index.ToString(),new onCreateOK(onLoadOK),index);
						
		}

		return mPices[index];
	}
	void onLoadOK(UnityEngine.Object resObj, params object[] parm)
	{
		Debug.Log("PrefabLoad 加载完成");
		Debug.Log(resObj);
		if(resObj)
		{
			int index = (int)parm[0];
			if(mPices[index] == null)
			{
				Texture2D obj = resObj as Texture2D;
				if(obj)
				{
					mPices[index] = obj;
				}
			}
		}
	}
	/// <summary>
	/// Starting at -1 makes the first started Update swap at once; mCurIndex increments before use,
	/// so frame 1 shows first.
	/// </summary>
	float countTime = -1;
	bool mIsStart ;
	int mCurIndex;
	public void StartAni()
	{
		mIsStart = true;
	}
	public void EndAni()
	{
		mIsStart = false;
	}
	void Update () {
		if(mIsStart)
		{
		
			if(countTime <= 0)
			{
				countTime = aniTime;
				mCurIndex++;
				
				if(mCurIndex >= picCount)
					mCurIndex = 0;
				if(tex)
				{
					Texture2D t2d = loadPices(mCurIndex);
					// A frame still loading is skipped until its index comes round again.
					if(t2d)
					{
						tex.mainTexture = t2d;
					}
				}
			}
			
			countTime -= Time.deltaTime;
		}
	}
}
