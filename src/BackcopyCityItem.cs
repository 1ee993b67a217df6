/*
 * A clickable city entry that shows a name and toggles lock, unlock, pass and select markers,
 * skipping any marker that is unassigned. It holds a data object of any type, and on click it
 * hands itself to the one callback set by setOnSelectCall. The getters use activeInHierarchy, so
 * they return false for a missing marker or for one under an inactive parent.
 */
using UnityEngine;

public class BackcopyCityItem : MonoBehaviour {

	private object mData;

	public delegate void onSelected(BackcopyCityItem item);
	public onSelected mOnSelected;

	public UILabel2 mName;
	public GameObject mLockObj;
	public GameObject mUnLockObj;
	public GameObject mSelectObj;
	public GameObject mPassObj;

	void Awake(){

	}

	public void setCardName(string name){
		if(mName){
			mName.text = name;
		}
	}
	
	public string getCardName(){
		if(mName){
			return mName.text;
		}
		return string.Empty;
	}

	public void setLock(bool b){
		if(mLockObj){
			mLockObj.SetActive(b);
		}
		if(mUnLockObj){
			mUnLockObj.SetActive(!b);
		}
	}

	public bool getLock(){
		if(mLockObj){
			return mLockObj.activeInHierarchy;
		}
		return false;
	}

	public void setPass(bool b){
		if(mPassObj){
			mPassObj.SetActive(b);
		}
	}
	
	public bool getPass(){
		if(mPassObj){
			return mPassObj.activeInHierarchy;
		}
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
