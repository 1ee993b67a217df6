/*
 * A clickable entry for one gate inside a city. It labels itself, toggles marker objects for the
 * locked, unlocked, passed and selected states, and holds a data object of any type. On click it
 * passes itself to the single callback set by setOnSelectCall. Lock and pass are read back from
 * which markers are active.
 */
using UnityEngine;

public class BackcopyCityChildClickItem : MonoBehaviour {

	private object mData;

	public delegate void onSelected(BackcopyCityChildClickItem item);
	public onSelected mOnSelected;

	public GameObject mSelectObj;
	public GameObject mPassObj;
	public GameObject mUnlockObj;
	public GameObject mLockObj;
	public UILabel2 mTextObj;
	public UILabel2 mUnlockText;
	
	/// <summary>
	/// A null name leaves the name label unchanged, and the count label is updated only when it is
	/// assigned.
	/// </summary>
	public void showText(string unLockNum, string name = null){
		if(name != null)
			mTextObj.text = name;
		if(mUnlockText != null)
			mUnlockText.text = unLockNum;
	}
	/// <summary>
	/// 设置关卡状态为锁定
	/// </summary>
	/// <param name="b">If set to <c>true</c> b.</param>
	public void setLock(bool b){
		// Both markers must be assigned, because they are used without a check; they always end in
		// opposite states.
		mUnlockObj.SetActive(!b);
		mLockObj.SetActive(b);
	}
	/// <summary>
	/// 获取关卡是否锁定
	/// </summary>
	/// <returns><c>true</c>为锁定</returns>
	public bool getLock(){
		if (mLockObj != null)
			return NGUITools.GetActive(mLockObj);
		return false;
	}
	/// <summary>
	/// 设置比赛晋级状态
	/// </summary>
	/// <param name="b">If set to <c>true</c> b.</param>
	public void setPass(bool b){
		mPassObj.SetActive(b);
		// Passing hides both lock markers, so getLock then reports false.
		if(b){
			mUnlockObj.SetActive(false);
			mLockObj.SetActive(false);
		}
	}
	public bool getPass(){
		if (mPassObj != null)
			return NGUITools.GetActive(mPassObj);
		return false;
	}

	public void setSelect(bool b){
		if(mSelectObj){
			mSelectObj.SetActive(b);
		}
	}

	public bool getSelect(){
		if(mSelectObj){
			return mSelectObj.activeInHierarchy;
		}
		return false;
	}
	
	public void setData(object data){
		mData = data;
	}
	
	public object getData(){
		return mData;
	}

	public void setOnSelectCall(onSelected sel){
		mOnSelected = sel;
	}

	void OnClick(){
		if(mOnSelected != null){
			mOnSelected(this);
		}
	}
}
