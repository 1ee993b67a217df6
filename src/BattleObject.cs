/*
 * Holds one battle unit's stats, builds the HP, anger and name widget above it, and shows floating
 * numbers for buffs and damage. InitData copies stats from a WarHeroData and then calls
 * createTopState, which makes the widget once under mStatePoUpNode. After that, changeHp,
 * changeHpNoDeathEffect and changeAnger update both the fields and the widget, so they need it to
 * exist first. When HP falls to zero or below, die runs 0.1 s later and deactivates the object.
 * createBuffDamage and createDamageKE copy mDamageObj and read mAniController, which Start fills
 * from the children.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BattleObject : MonoBehaviour {

	//角色在位置服务器上的ID
	public int mId;
	public int mIndex;
	public bool mIsHero;
	public float mMaxHp;
	public float mCurHp;
	public string mName;
	public int mSex;
	public bool mIsLeft;
	public int mAttType;
	public int mAngerPower;
	public int mInitAngerPower;
	public int mQual; 
	
	public ClientResData mResData;

	
	//HP、怒、信息
	public HeroTopState mTopState;
	public Transform   mStatePoUpNode;
	//HP、怒、信息结束
	
	//技能可能会创建出来的特效
	public GameObject[] mEffectObjects;
	public GameObject   mDamageObj; //伤害、BUFF显示
	
	public	AnimationController	mAniController;

	public BattleObject(){

	}
	//数据赋值
	public	void	InitData(WarHeroData	data,GameObject	obj){
		mMaxHp = data.maxHp;
		mCurHp = data.hp;
		mId = data.pid;
		mName = data.name;
		mIndex = data.index;
		mAttType = data.attType;
		mAngerPower = data.xp;
		mInitAngerPower = data.xp;
		mQual = data.quality;
		createTopState(obj);
		
	}


	//初始化特效
	public	void	initEffects(List<string> initedEffect,Transform trans){
		if(mEffectObjects != null){
			foreach(GameObject	obj in mEffectObjects){
				// initedEffect is keyed by prefab name, so a named effect is instantiated only
				// once for everyone sharing the list; each copy sits at trans's origin scaled to
				// 0.01.
				if(!initedEffect.Contains(obj.transform.name)){
					GameObject	effect =(GameObject) GameObject.Instantiate(obj);
					effect.transform.parent = trans;
					effect.transform.localPosition = Vector3.zero;
					effect.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
					initedEffect.Add(obj.transform.name);
				}
			}
			
		}
		
	}
	
	//创建Shadow
	public	void	createShadow(){
		GameObject	obj = (GameObject)(Instantiate (Resources.Load ("Tools/person_shadow")));
		if (obj)
		{
			RoleShadow tempShadow = obj.AddComponent<RoleShadow>();
			if (tempShadow)
			{
				// The shadow follows the "Bip01" child found under this object's transform.
				tempShadow.mAchorTrans = AnimationController.findChild(transform, "Bip01");
			}
			//这个让阴影不想角色那么大
			obj.transform.parent = this.mStatePoUpNode.parent;
			obj.transform.localPosition = Vector3.zero;
		}
		
	}
	
	//创建局内小人的HP怒气信息
	public void createTopState(GameObject obj){

		// Returns early so a second call does not create a second widget.
		if(mTopState!= null){
			return;
		}
		GameObject createObj = (GameObject)GameObject.Instantiate(obj);
		createObj.transform.parent = this.mStatePoUpNode;
		createObj.transform.localPosition = Vector3.zero;

		// If any world scale axis is negative, the copy's local x scale is negated; otherwise its
		// local scale is reset to one.
		if(transform.lossyScale.x < 0 || transform.lossyScale.y < 0 || transform.lossyScale.z <0)
		{
			Vector3 tempScale = createObj.transform.localScale;
			tempScale.x = - tempScale.x;
			createObj.transform.localScale = tempScale;
		}
		else
		{
			createObj.transform.localScale = Vector3.one;
		}

		//设置HPbar随主角朝向
		mTopState = createObj.GetComponent<HeroTopState>();
		// Index below 11 (e.g. 3) turns the widget to 270° yaw with the name at z -15; index 11
		// and up uses 90° and +15.
		if(mIndex < 11){
			createObj.transform.localRotation = Quaternion.Euler(new Vector3(0,270,0));
			Vector3 tempPos = mTopState.mNameUI.transform.localPosition;
			tempPos.z = -15;
			mTopState.mNameUI.transform.localPosition = tempPos;
		}
		else{
			createObj.transform.localRotation = Quaternion.Euler(new Vector3(0,90,0));
			Vector3 tempPos = mTopState.mNameUI.transform.localPosition;
			tempPos.z = 15;
			mTopState.mNameUI.transform.localPosition = tempPos;
		}

		if(mTopState)
		{
			mTopState.SetName(this.mName);
			// Fill is current over max, e.g. 750/1000 gives 0.75.
			mTopState.SetHpPersent(this.mCurHp/mMaxHp);
			mTopState.SetNameColor(HeroObject.GetXKFontColor(this.mQual));
			mTopState.SetAngrePower(this.mAngerPower);
			mTopState.setAttType(this.mAttType);
		}

	}
	
	//改变hp
	public void changeHp(int hp){
		// hp is a signed delta, capped at max: 900 + 300 with max 1000 gives 1000.
		mCurHp += hp;
		if(mCurHp >= mMaxHp){
			mCurHp = mMaxHp;
		}
		// At zero or below, die is invoked by name after 0.1 s and the bar is left as it was.
		if(mCurHp <= 0){
			Invoke("die",0.1f);
			if(mAniController){
				mAniController.playEffect("0Skin+effect/effect/WX3D_tx/death");
			}
		}
		else
		{
			// Damage only lowers the bar, so a bar already showing less stays put; healing always
			// sets it.
			if(hp < 0)
			{
				if(mTopState.getHpPersent() > mCurHp / mMaxHp)
				{
					mTopState.SetHpPersent(mCurHp/mMaxHp);
				}
			}
			else{
				mTopState.SetHpPersent(mCurHp/mMaxHp);
			}
		}

	}
	
	/// <summary>
	/// Same as changeHp, but with no death effect and the bar set on every non-fatal change.
	/// </summary>
	public void changeHpNoDeathEffect(int hp){
		mCurHp += hp;
		if(mCurHp >= mMaxHp){
			mCurHp = mMaxHp;
		}
		if(mCurHp <= 0){
			Invoke("die",0.1f);
		}else{
			mTopState.SetHpPersent(((float)mCurHp)/mMaxHp);
		}
	}
	
	//改变暴怒值
	public void changeAnger(int an){
		// Sets an absolute value, not a delta.
		mAngerPower = an;
		mTopState.SetAngrePower(an);
	}
	
	public void die(){
		this.gameObject.SetActive(false);
	}
	
	
	// Use this for initialization
	void Start () {
		// createBuffDamage and createDamageKE read this controller without a null check, so they
		// need Start to have run.
		mAniController = GetComponentInChildren<AnimationController>();
	}
	
	
	//创建BUFF伤害
	public void createBuffDamage(Buff buff){
		GameObject damageObj = null; 
		// Types 1–4 change HP by buff.value and show it; style is 1 for positive and 2 otherwise;
		// types 3 and 4 also get a label.
		if( 1<= buff.type && buff.type <=4 ){
			changeHp(buff.value);
			if(buff.value != 0){
				damageObj = (GameObject)GameObject.Instantiate(mDamageObj);
				damageObj.transform.localScale = new Vector3(0.03f,0.03f,1);
				DamageController dcon = damageObj.GetComponentInChildren<DamageController>();
				if(dcon != null){
					dcon.setNumberValue(buff.value,(buff.value> 0 ? 1 : 2));
					if(buff.type > 2)
						dcon.setAddDamageName(buff.type);
					dcon.play();
				}
			}
		}
		else if((5 <= buff.type && buff.type <=8) || buff.type == 12 ||  buff.type == 13){
			if(buff.type == 7){
				changeAnger(mAngerPower + Math.Abs(buff.value));
			}else if(buff.type == 8){
				changeAnger(mAngerPower - Math.Abs(buff.value));
			}
			
			if(buff.value != 0){
				damageObj = (GameObject)GameObject.Instantiate(mDamageObj);
				damageObj.transform.localScale = new Vector3(0.03f,0.03f,1);
				DamageController dcon = damageObj.GetComponentInChildren<DamageController>();
				if(dcon != null){
					dcon.setNumberValue(buff.value,(buff.value> 0 ? 1 : 2));
					dcon.setAddDamageName(buff.type);
					dcon.play();
				}
			}
		}
		else {
			// Any other type shows only a label, no number and no stat change.
			damageObj = (GameObject)GameObject.Instantiate(mDamageObj);
			damageObj.transform.localScale = new Vector3(0.03f,0.03f,1);
			DamageController dcon = damageObj.GetComponentInChildren<DamageController>();
			if(dcon != null){
				dcon.setBuffNoDamage(buff.type);
				dcon.play();
			}
			
		}
		
		if(damageObj != null){
			// Puts the popup at the parent of mTurelyObject, then lifts its local y by
			// mStatePoUpNode's local y.
			damageObj.transform.position = mAniController.mTurelyObject.transform.parent.position;
			Vector3 _pos =  damageObj.transform.localPosition;
			_pos.y += mStatePoUpNode.localPosition.y;
			damageObj.transform.localPosition = _pos;
			// In shadow mode the whole popup tree moves to the shadow layer.
			if(mAniController.mIsShadow)
			{
				Transform[] allTrans = damageObj.GetComponentsInChildren<Transform>();
				for(int i = 0 ;i < allTrans.Length; i++)
				{
					allTrans[i].gameObject.layer = AnimationController.mShadowLayer;
				}
			}
		}
		
	}
	
	//创建技能KE补充伤害文字
	public void createEffectKE(){
	
	}
	//创建技能KE补充伤害文字
	public void createDamageKE(int number){
		// Label code 100 marks these extra damage numbers.
		GameObject damageObj = (GameObject)GameObject.Instantiate(mDamageObj);
		damageObj.transform.localScale = new Vector3(0.03f,0.03f,1);
		DamageController dc = damageObj.GetComponentInChildren<DamageController>();
		if(dc != null){
			dc.setNumberValue(number,(number> 0 ? 1 : 2));
			dc.setAddDamageName(100);
			dc.play();
		}
		if(damageObj != null){
			damageObj.transform.position = mStatePoUpNode.position;
			damageObj.transform.localPosition = mStatePoUpNode.position;
			if(mAniController.mIsShadow)
			{
				Transform[] allTrans = damageObj.GetComponentsInChildren<Transform>();
				for(int i = 0 ;i < allTrans.Length; i++)
				{
					allTrans[i].gameObject.layer = AnimationController.mShadowLayer;
				}
			}
		}
	}
}
