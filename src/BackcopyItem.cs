/*
 * A clickable enemy-stage entry that shows a name, image, level and boss marker, plus lock, pass
 * and select markers. setLock and setPass also store their values in private flags, and setSelect
 * uses those flags to pick a button. An open stage shows button, a locked or passed one shows
 * disButton, and deselecting hides both. Clicks pass the entry to the one callback set by
 * setOnSelectCall.
 */
using UnityEngine;

public class BackcopyItem : MonoBehaviour {

	private object mData;
	/// <summary>
	/// The owner sets this to 1 only for the stage currently to be fought, and to 0 for every other
	/// stage.
	/// </summary>
	public int canAct = 0;
	public delegate void onSelected(BackcopyItem item);
	public onSelected mOnSelected;

	public UILabel2 mName;
	public UITexture mImg;
	public GameObject mLockObj;
	public GameObject mUnLockObj;
	public GameObject mBossObj;
	public GameObject mSelectObj;
	public GameObject mPassObj;
	public GameObject button;
	public GameObject disButton;
	public UILabel2 mLevel;

	/// <summary>
	/// Unlike the getters, these flags don't depend on the markers existing or being active, so the
	/// button choice works without them.
	/// </summary>
	private bool lockBool = false;
	private bool passBool = false;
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

	public void setCardImg(string imgPath){
		if(mImg){
			mImg.aynascMainTexture = IconManager.getRoleImg(imgPath);
		}
	}

	public void setMobLevel(string mobLevel){
		if(mLevel){
			mLevel.text = mobLevel.ToString();
		}
	}
	
	public void setLock(bool b){
		if(mLockObj){
			mLockObj.SetActive(b);
		}
		if(mUnLockObj){
			mUnLockObj.SetActive(!b);
		}
		lockBool = b;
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
		passBool = b;
	}
	
	public bool getPass(){
		if(mPassObj){
			return mPassObj.activeInHierarchy;
		}
		return false;
	}
	
	/// <summary>
	/// Call setLock and setPass first, so the flags are current. button and disButton must be
	/// assigned, because they are used without a check.
	/// </summary>
	public void setSelect(bool b){
		if(mSelectObj){
			mSelectObj.SetActive(b);
		}		
		if (b){
			if (lockBool || passBool){
				button.SetActive(false);
				disButton.SetActive(true);
			}else if (!lockBool && !passBool){
				button.SetActive(true);
				disButton.SetActive(false);
			}
		}else
		{
			button.SetActive(false);
			disButton.SetActive(false);
		}
	}

	public bool getSelect(){
		if(mSelectObj){
			return mSelectObj.activeInHierarchy;
		}
		return false;
	}
	
	public void setIsBoss(bool b){
		if(mBossObj){
			mBossObj.SetActive(b);
		}
	}
	
	public bool getIsBoss(){
		if(mBossObj){
			return mBossObj.activeInHierarchy;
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
