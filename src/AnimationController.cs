/*
 * Plays one battle unit's turn. begin chooses a jump-in attack, an in-place attack or a heal/buff
 * sequence, and Update moves the unit along an arc toward the target and back. Script-string
 * methods such as hit, playEffect and cameraPushInByTime spawn effects, damage numbers, knockback,
 * camera moves and sounds. The unit's root is the parent of this component (mTurelyObject), and
 * mDestTarget holds the target roots. Progress goes to BattleManager through endForGo,
 * endForAttack and endForAll with mRoundIndex and mActIndex. Static fields share the
 * darkened-screen count and layers across all controllers, and several steps are chained with
 * Invoke by method name.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationController : MonoBehaviour {

	public static string mMusicPath;
	public static string mEffectPath;
	public BattleCameraController mBattlrContrl;
	
	/// <summary>
	/// Root objects of the targets; effects, damage numbers, knockback and hurt animations are
	/// applied to each entry.
	/// </summary>
	public GameObject[] mDestTarget;
	
	public TextAnimate mAngreEffect;
	
	public string textName = "狂风暴雨";
	public string headImgName = "GUI/Gaine/Ren1/MaleJMSW";
	
	/// <summary>
	/// Phase of the movement that Update runs: _Go_ arcs toward mDestActionPos and _Back_ arcs back
	/// to mSrcObjPos; _KickBack_ is not handled by Update.
	/// </summary>
	public enum ActionType
	{
		_None_,
		_Go_,
		_Back_,
		_KickBack_,
	}
	
	
	private bool mIsStartAction = false;
	
	public Vector3	mDestActionPos = new Vector3();
	private Vector3 mLastDestActionPos = new Vector3();
	public Vector3	mSrcActionPos = new Vector3();
	private Vector3 mCurSpeed = new Vector3();
	private Vector3 mSrcObjPos = new Vector3();
	/// <summary>
	/// Duration of one jump arc in seconds; jumpToAttack sets it to the Jump2 clip length divided
	/// by mAttackDistanceFixTime.
	/// </summary>
	public float sActionTime = 0.2f;
	public float sJumpPower = 1.5f;
	public Vector3	mSavePosition = new Vector3();
	public Vector3	mSaveWorldPosition = new Vector3();
	public Transform mDamagerNode;
	private ActionType mActionType = ActionType._None_;
	/// <summary>
	/// Playback speed for Jump2 and divisor of the arc time; begin resets it to 1, and scaleJump
	/// can set it before a jump.
	/// </summary>
	private float mAttackDistanceFixTime = 1.0f;
	
	private List<GameObject> mEffectObject = new List<GameObject>();
	
	/// <summary>
	/// Downward acceleration chosen so the vertical speed goes from +sJumpPower to -sJumpPower over
	/// sActionTime, which brings the unit back to its starting height.
	/// </summary>
	public float sGravity = 0;
	/// <summary>
	/// Shared multiplier on arc speed and gravity; at 1 it leaves them unchanged.
	/// </summary>
	private static float sPerTime = 1;
	public string mEndMoveAnimate = "Skill";
	public static int mSaveCameraMask = 0; //保存主摄像机的mask
	/// <summary>
	/// Number of controllers currently holding the screen dark; the camera is restored only when it
	/// drops back to zero.
	/// </summary>
	public static int mShadowCount = 0;
	public static int mShadowLayer = 9;//特效层
	private int mSaveLayer = 8;//fx层
	public bool mIsShadow = false;
	/// <summary>
	/// Damage each attacker (the key) deals to this unit, read by that attacker's damagePercent;
	/// mDamageTypes holds the matching display type.
	/// </summary>
	public Dictionary<AnimationController,int> mDamages = new Dictionary<AnimationController,int>();
	public Dictionary<AnimationController,int> mDamageTypes = new Dictionary<AnimationController,int>();
	private float mTotalKickBackDistance = 0;
	
	public GameObject mMainCamera;
	private Vector3 mMainCameraNewPos = new Vector3();
	
	public GameObject mTurelyObject;
	
	/// <summary>
	/// Horizontal landing offset set by fixLandPos and added to the destination in jumpToAttack,
	/// with its sign set by the unit's facing.
	/// </summary>
	private float mLandPosFix = 0;
	
	public BattleManager mManager;
	public BattleObject mBattleObject;
	
	public bool isMove = true;
	private bool isLoop = false;
	public bool isRecureHpOrBuff = false;
	public float viewHpPercent = 0;
	/// <summary>
	/// Target-side HP bar; an attacker's damagePercent lowers it through mCurHp/mMaxHp.
	/// </summary>
	public HeroTopState mTopHp;
	public float mCurHp;
	public float mMaxHp;
	
	public void stop()
	{	
		mIsStartAction = false;
	}
	
	/// <summary>
	/// Expects a leading digit followed by the sound name, and the digit plus one is passed as the
	/// layer: "2hit" plays "hit" on layer 3. A non-digit first character makes int.Parse throw.
	/// </summary>
	public void playSound(string script)
	{
		string type = script.Substring(0,1);
		int layer = int.Parse(type);
		
		GameSound.sPlaySound(script.Substring(1),layer+1);
	}
	
	/// <summary>
	/// Checks all direct children first, then searches each child's subtree depth-first in order;
	/// the node itself is never compared, and null is returned when nothing matches.
	/// </summary>
	public static Transform findChild(Transform node,string name)
	{
		int max = node.GetChildCount();
		for(int i=0;i<max;i++)
		{
			Transform child = node.GetChild(i);
			if(child.name == name)
				return child;
		}
		for(int i=0;i<max;i++)
		{
			Transform child = node.GetChild(i);
			child = findChild(child,name);
			if(child != null)
				return child;
		}
		return null;
	}
	



	/// <summary>
	/// Script format is a side digit, a node name, '+', and a resource path. '0' spawns at a node
	/// of this unit, and any other digit spawns at the same-named node of each target, so
	/// "1damageNode+fx/spark" puts a copy of fx/spark at every target's damageNode. A path of
	/// "null" skips the effect.
	/// </summary>
	public void playEffect(string script)
	{
		if(string.IsNullOrEmpty(script))
			return;
		char d = script[0];
		int n = script.IndexOf("+");
		if(n==-1)
		{
			return;
		}
		string nodeTag = script.Substring(1,n-1);
		string result = script.Substring(n+1);
		if(result.Equals("null"))
			return;
		
		if(d == '0')
		{
			// Preloaded effects on the BattleObject are matched by the last path segment, so
			// "fx/spark" matches an object named "spark"; Resources.Load is tried only when none
			// matches.
			Object effect = null;
			if(mBattleObject != null && mBattleObject.mEffectObjects != null)
			{
				for(int i=0;i<mBattleObject.mEffectObjects.Length;i++)
				{
					string[] temp = result.Split('/');
					if(mBattleObject.mEffectObjects[i].name.Equals(temp != null && temp.Length > 0 ? temp[temp.Length - 1] : result))
					{
						effect = mBattleObject.mEffectObjects[i];	
						break;
					}
				}
			
			}
			if(effect == null)
			{
				effect = Resources.Load(result);
			}
			if(effect == null)
			{
				Debug.LogError("特效不存在:"+result);
				return;
			}
			// When the node is missing, the effect still spawns, but at the prefab's own position
			// and on its own layer.
			GameObject newEffect = Instantiate(effect) as GameObject;
			Transform node = findChild(mTurelyObject.transform,nodeTag);
			if(node != null)
			{
				
				newEffect.transform.position = node.position;
				newEffect.transform.rotation = node.rotation;
				//可能含有负数，导致旋转不正确
				if(node.lossyScale.x < 0 || node.lossyScale.y < 0 || node.lossyScale.z < 0)
				{
					Vector3 angle = newEffect.transform.localRotation.eulerAngles;
					newEffect.transform.localRotation = Quaternion.Euler(angle.x,angle.y+180,angle.z);
				}
				changeLayer(newEffect,mShadowLayer);
			}
			// Spawned effects are not added to mEffectObject, so clearEffects does not remove
			// them; their release is left to AutoReleaseObject.
			AutoReleaseObject auto = newEffect.AddComponent<AutoReleaseObject>();
			auto.AutoReleaseSelf(4);
		}
		else
		{
			foreach(GameObject obj in mDestTarget)
			{
				// The lookup is repeated for each target, and a failed load returns at once,
				// leaving later targets without the effect.
				Object effect = null;
				if(mBattleObject != null && mBattleObject.mEffectObjects != null)
				{
					for(int i=0;i<mBattleObject.mEffectObjects.Length;i++)
					{
						string[] temp = result.Split('/');
						if(mBattleObject.mEffectObjects[i].name.Equals(temp != null && temp.Length > 0 ? temp[temp.Length - 1] : result))
						{
							effect = mBattleObject.mEffectObjects[i];	
							break;
						}
					}
				}
				if(effect == null)
				{
					effect = Resources.Load(result);
				}
				if(effect == null)
				{
					Debug.LogError("特效不存在:"+result);
					return;
				}
				GameObject newEffect = Instantiate(effect) as GameObject;
				Transform node = findChild(obj.transform,nodeTag);
				if(node != null)
				{
					
					newEffect.transform.position = node.position;
					newEffect.transform.rotation = newEffect.transform.rotation;
					//如果被镜面，剪取反
					if(isMirro(node))
					{
						Vector3 angle = newEffect.transform.localRotation.eulerAngles;
						newEffect.transform.localRotation = Quaternion.Euler(angle.x,angle.y+180,angle.z);
					}
					
					changeLayer(newEffect,mShadowLayer);
				}
				AutoReleaseObject auto = newEffect.AddComponent<AutoReleaseObject>();
				auto.AutoReleaseSelf(1);
			}
		}
	}
	
	/// <summary>
	/// Same script format as playEffect, but one instance is parented to the node and recorded in
	/// mEffectObject so clearEffects can destroy it at the end of the action.
	/// </summary>
	public void mountEffect(string script)
	{
		if(string.IsNullOrEmpty(script))
			return;
		char d = script[0];
		int n = script.IndexOf("+");
		if(n==-1)
		{
			return;
		}
		string nodeTag = script.Substring(1,n-1);
		string result = script.Substring(n+1);
		if(result.Equals("null"))
			return;
		
		Object effect = null;
		if(mBattleObject != null && mBattleObject.mEffectObjects != null)
		{
			for(int i=0;i<mBattleObject.mEffectObjects.Length;i++)
			{
				string[] temp = result.Split('/');
				if(mBattleObject.mEffectObjects[i].name.Equals(temp != null && temp.Length > 0 ? temp[temp.Length - 1] : result))
				{
					effect = mBattleObject.mEffectObjects[i];	
					break;
				}
			}
			
		}
		if(effect == null)
		{
			effect = Resources.Load(result);
		}
		if(effect == null)
		{
			Debug.LogError("特效不存在:"+result);
			return;
		}
		GameObject newEffect = Instantiate(effect) as GameObject;
		mEffectObject.Add(newEffect);
		
		
		if(d == '0')
		{
			Transform node = findChild(mTurelyObject.transform,nodeTag);
			
			if(node != null)
			{
				// Parenting with zero local position and rotation makes the effect follow the node
				// as it animates.
				newEffect.transform.parent = node;
				newEffect.transform.localPosition = Vector3.zero;
				
				newEffect.transform.localRotation = Quaternion.Euler(0,0,0);
				//可能含有负数，导致旋转不正确
				if(node.lossyScale.x < 0 || node.lossyScale.y < 0 || node.lossyScale.z < 0)
				{
					Vector3 angle = newEffect.transform.rotation.eulerAngles;
					newEffect.transform.rotation = Quaternion.Euler(angle.x,angle.y+180,angle.z);
				}
				changeLayer(newEffect,mShadowLayer);
			}
			
		}
		else
		{
			// The single instance is reparented at each target with a matching node, so it ends up
			// on the last such target.
			foreach(GameObject obj in mDestTarget)
			{
				Transform node = findChild(obj.transform,nodeTag);
				if(node != null)
				{
					newEffect.transform.parent = node;
					newEffect.transform.localPosition = Vector3.zero;
					newEffect.transform.localRotation = Quaternion.Euler(0,0,0);
					//如果被镜面，剪取反
					if(isMirro(node))
					{
						Vector3 angle = newEffect.transform.rotation.eulerAngles;
						newEffect.transform.rotation = Quaternion.Euler(angle.x,angle.y+180,angle.z);
					}
					
					
					changeLayer(newEffect,mShadowLayer);
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Any negative component of the world scale counts as mirrored; this is how facing is
	/// distinguished throughout the class.
	/// </summary>
	public bool isMirro(Transform trans)
	{
		if(trans.lossyScale.x < 0 || trans.lossyScale.y < 0 || trans.lossyScale.z < 0)
			return true;
		return false;
	}
	
	/// <summary>
	/// GetComponentsInChildren includes the object itself, so the root and its active descendants
	/// all move to the layer.
	/// </summary>
	public void changeLayer(GameObject obj,int layer)
	{
		Transform[] temp = obj.GetComponentsInChildren<Transform>();
		for(int i=0;i<temp.Length;i++)
		{
			temp[i].gameObject.layer = layer;
		}
	}
	
	/// <summary>
	/// Only skill attacks darken the screen: the unit and its targets move to the shadow layer, and
	/// the camera draws only that layer. Each call must be paired with one endBlackScreen, since
	/// both share the static count.
	/// </summary>
	public void blackScreenBegin()
	{
		if(!mEndMoveAnimate.Equals("Skill"))
			return;
		changeLayer(gameObject.transform.parent.gameObject,mShadowLayer);
		foreach(GameObject obj in mDestTarget)
		{
			changeLayer(obj,mShadowLayer);
		}
		Camera camera = mMainCamera.GetComponent<Camera>();
		
		if(camera)
		{
			 camera.clearFlags = CameraClearFlags.Skybox;
			 camera.backgroundColor = Color.black;
			 camera.cullingMask = 1<<mShadowLayer;
		}
		mShadowCount++;
		mIsShadow = true;
	}
	public void endBlackScreen()
	{
		// Decrementing first means only the last controller to finish restores the camera's
		// depth-only clear and the saved mask.
		if(--mShadowCount == 0)
		{
			Camera camera = mMainCamera.GetComponent<Camera>();
			if(camera)
			{
				 camera.clearFlags = CameraClearFlags.Depth;
			 	 camera.cullingMask = mSaveCameraMask;
			}
		}
		// This controller's darkening has ended even while another one keeps the camera dark.
		mIsShadow = false;
		// Layers go back to mSaveLayer, not to whatever layer each object had before.
		changeLayer(gameObject.transform.parent.gameObject,mSaveLayer);
		foreach(GameObject obj in mDestTarget)
		{
			changeLayer(obj,mSaveLayer);
		}
	}
	
	public void shakeCamera(float power)
	{
		// The shake component lives on the camera's parent and is added on first use; either way
		// the same duration, counts and power are set before StartShake.
		CameraShake shake = mMainCamera.transform.parent.gameObject.GetComponent<CameraShake>();
		if(shake == null)
		{
			shake = mMainCamera.transform.parent.gameObject.AddComponent<CameraShake>();
			shake.mDuration = 0.3f;
			shake.mMinCount = 5;
			shake.mMaxCount = 6;
			shake.mShakePower = power;
		}
		else
		{
			shake.mDuration = 0.3f;
			shake.mMinCount = 5;
			shake.mMaxCount = 6;
			shake.mShakePower = power;
		}
		shake.StartShake();
	}
	
	
	/// <summary>
	/// Aims at the average "Bip01" position of this unit and all targets. The camera keeps its
	/// forward direction and is placed (current distance + dis) behind that centre and 5 units
	/// higher, so from 10 units away, dis = -3 puts it 7 units back. Every target needs a "Bip01"
	/// descendant.
	/// </summary>
	public void cameraPushIn(float dis)
	{
		Transform temp = findChild(gameObject.transform,"Bip01");
		float x = temp.position.x;
		float y = temp.position.y;
		float z = temp.position.z;
		
		foreach(GameObject obj in mDestTarget)
		{
			Transform t2 = findChild(obj.transform,"Bip01");
			x += t2.position.x;
			y += t2.position.y;
			z += t2.position.z;
		}
		x /= mDestTarget.Length+1;
		y /= mDestTarget.Length+1;
		z /= mDestTarget.Length+1;
		Vector3 fx = mMainCamera.transform.forward;
		mMainCameraNewPos = new Vector3(x,y,z);
		float imageDis = (mMainCamera.transform.position - mMainCameraNewPos).magnitude;
		mMainCameraNewPos -= fx * (imageDis+dis);
		mMainCameraNewPos.y += 5;
		mBattlrContrl.pushCameraIn(mMainCameraNewPos);
	}
	
	/// <summary>
	/// Script "dis+time" uses the same placement as cameraPushIn and passes time on as the push
	/// duration, e.g. "-3+0.5".
	/// </summary>
	public void cameraPushInByTime(string script)
	{
		int n = script.IndexOf("+");
		if(n==-1)
		{
			return;
		}
		string time = script.Substring(0,n);
		string result = script.Substring(n+1);
		float dis = float.Parse(time);
		float t1 = float.Parse(result);
		Transform temp = findChild(gameObject.transform,"Bip01");
		float x = temp.position.x;
		float y = temp.position.y;
		float z = temp.position.z;
		
		foreach(GameObject obj in mDestTarget)
		{
			Transform t2 = findChild(obj.transform,"Bip01");
			x += t2.position.x;
			y += t2.position.y;
			z += t2.position.z;
		}
		x /= mDestTarget.Length+1;
		y /= mDestTarget.Length+1;
		z /= mDestTarget.Length+1;
		Vector3 fx = mMainCamera.transform.forward;
		mMainCameraNewPos = new Vector3(x,y,z);
		float imageDis = (mMainCamera.transform.position - mMainCameraNewPos).magnitude;
		mMainCameraNewPos -= fx * (imageDis+dis);
		mMainCameraNewPos.y += 5;
		mBattlrContrl.pushCameraIn(mMainCameraNewPos,t1);
	}
	
	
	public void cameraResetPos()
	{
		mBattlrContrl.resetCameraPos();
	}
	
	/// <summary>
	/// Shows the fraction per of each target's recorded damage from this attacker as a number at
	/// the target's damageNode, and moves its HP bar. With hp 200 and per 0.3 the number shows 60.
	/// Targets without a damageNode are skipped, and a per whose magnitude is at most 0.0001 does
	/// nothing.
	/// </summary>
	public void damagePercent(float per)
	{
		if(Mathf.Abs(per) <= 0.0001f)
			return;
		viewHpPercent += per;
		foreach(GameObject obj in mDestTarget)
		{
			Transform t1 = findChild(obj.transform,"damageNode");
			if(t1 == null)
				continue;
			AnimationController controller = obj.GetComponentInChildren<AnimationController>();
			if(controller)
			{
				// The target must have an entry for this attacker in both dictionaries.
				int type = controller.mDamageTypes[this];
				int hp = controller.mDamages[this];
				// A zero type and zero hp means this attacker left no damage on that target.
				if(type == 0 && hp == 0)
					continue;
				GameObject damageNumberObj = createDamageShow(type,(int)(hp*per));
				damageNumberObj.transform.position = t1.position;
				
				damageNumberObj.transform.localPosition = t1.position;
				
				// While the screen is dark the number has to be on the shadow layer, or the camera
				// would not draw it.
				if(mIsShadow)
				{
					Transform[] temp = damageNumberObj.GetComponentsInChildren<Transform>();
					for(int i=0;i<temp.Length;i++)
					{
						temp[i].gameObject.layer = mShadowLayer;
					}
				}
				// mCurHp accumulates hp*per, and the bar moves only when the new ratio is below
				// what it shows, so this call never raises it.
				if(controller.mTopHp)
				{
					controller.mCurHp+=hp*per;
					float p = controller.mCurHp/controller.mMaxHp;
					if(controller.mTopHp.getHpPersent() > p)
						controller.mTopHp.SetHpPersent(p);
				}
			}
		}
	}
	
	public void setAnimateSpeed(float speed)
	{
		foreach(AnimationState state in gameObject.animation)
		{
			state.speed = speed;
		}
	}
	
	public void setAnimateSpeed_Skill(float speed)
	{
		if(!mEndMoveAnimate.Equals("Skill"))
			return;
		foreach(AnimationState state in gameObject.animation)
		{
			state.speed = speed;
		}
	}
	
	/// <summary>
	/// Time.timeScale is global, so this speeds up or slows down the whole game, not only this
	/// unit.
	/// </summary>
	public void timeScale(float speed)
	{
		Time.timeScale = speed;
	}
	
	/// <summary>
	/// The first character selects the side: '0' plays the clip on this unit, and anything else
	/// plays it on the first child of each target. Targets that are this unit, or whose controller
	/// is still in its turn (mIsActing), are left alone.
	/// </summary>
	public void PlayAnimate(string name)
	{
		char d = name[0];
		string t = name.Substring(1);
		if(d == '0')
		{
			gameObject.animation.Play(t);
		}
		else
		{
			foreach(var item in mDestTarget)
			{
                if (!item.Equals(mTurelyObject))
                {
                    AnimationController controller = item.GetComponentInChildren<AnimationController>();
                    if (controller && !controller.mIsActing)
                    {
                        item.transform.GetChild(0).gameObject.animation.Play(t);
                    }
                }
			}
		}
	}
	
	/// <summary>
	/// Returns null when no BattleManager is set, so callers that position the result need one. A
	/// zero hp is shown as -1.
	/// </summary>
	public GameObject createDamageShow(int type,int hp)
	{
		if(hp == 0)
			hp = -1;
		GameObject del = null;
		if(mManager != null)
		{
			del = Instantiate(mManager.mDamageObj) as GameObject;
			del.transform.localScale = new Vector3(0.03f,0.03f,1);
			DamageController controller = del.GetComponentInChildren<DamageController>();
			if(controller != null)
			{
				controller.setNumberValue(hp,type);
				controller.play();
			}
		}
		return del;
	}
	
	public void clearEffects()
	{
		for(int i=0;i<mEffectObject.Count;i++)
		{
			Destroy(mEffectObject[i]);
		}
	}
	
	/// <summary>
	/// Shown only for skill attacks that have an mAngreEffect assigned.
	/// </summary>
	public void ExComboEffext()
	{
		if(mAngreEffect == null)
			return;
		if(!mEndMoveAnimate.Equals("Skill"))
			return;
		
		mAngreEffect.gameObject.SetActive(true);
		mAngreEffect.startAnimate();
	}
	
	/// <summary>
	/// Stored and applied at the next jumpToAttack.
	/// </summary>
	public void fixLandPos(float dis)
	{
		mLandPosFix = dis;
	}
	
	
	
	/// <summary>
	/// Moves each target along local x by dis: toward +x when its scale is mirrored and toward -x
	/// otherwise, so the direction follows each target's facing.
	/// </summary>
	public void kickBackTarget(float dis)
	{
		foreach(var item in mDestTarget)
		{
			//要考虑镜面的情况
			Vector3 v = item.transform.localPosition;
			if(isMirro(item.transform))
			{
				v.x += dis;
				item.transform.localPosition = v;
			}
			else
			{
				v.x -= dis;
				item.transform.localPosition = v;
			}
		}
		// Only a running total; endKick restores targets to their saved start positions rather
		// than subtracting it.
		mTotalKickBackDistance += dis;
	}
	
	/// <summary>
	/// Each target's own resetPosition puts it back at the position saved in its Start.
	/// </summary>
	public void endKick()
	{
		foreach(var item in mDestTarget)
		{
			AnimationController controller = item.GetComponentInChildren<AnimationController>();
			if(controller)
				controller.resetPosition();
		}
		mTotalKickBackDistance = 0;
	}
	
	/// <summary>
	/// Starts the Go arc unless a move is already running. Horizontal speed is the displacement
	/// over sActionTime; vertical speed starts at power, and gravity 2*power/sActionTime brings the
	/// unit back to its starting height. A 0.6 s Jump2 at speed 1, a displacement of 6 and a power
	/// of 1.5 give an x speed of 10 and a gravity of 5.
	/// </summary>
	public void jumpToAttack(float power)
	{
		if(!mIsStartAction)
		{
			
			if(!isMirro(mTurelyObject.transform))
			{
				// The unshifted destination is kept so endForAction can restore it after the turn.
				mLastDestActionPos = mDestActionPos;
				mDestActionPos.x += mLandPosFix;
			}
			else
			{
				mLastDestActionPos = mDestActionPos;
				mDestActionPos.x += -mLandPosFix;
			}
			float actionDistance = Mathf.Abs(mDestActionPos.x - mSrcActionPos.x);
			if(actionDistance <= 0.01f && actionDistance > 13)
			{
				mAttackDistanceFixTime /= actionDistance/13;
			}
			animation["Jump2"].speed = mAttackDistanceFixTime;
			sActionTime = animation["Jump2"].length/mAttackDistanceFixTime;
			// The starting local position anchors the landing check in Update.
			mSrcObjPos = mTurelyObject.transform.localPosition;
			
			mCurSpeed = (mDestActionPos - mSrcActionPos)/sActionTime*sPerTime;
			sJumpPower = power;
			mCurSpeed.y = sJumpPower;

			sGravity = sJumpPower*2/sActionTime*sPerTime;
			mIsStartAction = true;
			animation.PlayQueued("Jump2",QueueMode.PlayNow);
			mActionType = ActionType._Go_;
		}
		
	}


	
	// Update is called once per frame
	void Update () {
		// Each frame moves the unit by the current velocity and then applies gravity; arrival is
		// detected on x only.
		if(mIsStartAction)
		{
			if(mActionType == ActionType._Go_)
			{
				//Change Position
				mTurelyObject.transform.localPosition += mCurSpeed * Time.deltaTime;
	            mCurSpeed.y += -sGravity*Time.deltaTime;
				//如果刚才没有镜面，那么
				if(mSrcActionPos.x - mDestActionPos.x <= 0)
				{
		            // Moving toward +x ends once the distance travelled reaches the displacement;
		            // the mirrored branch below handles movement toward -x.
		            if (mTurelyObject.transform.localPosition.x - mSrcObjPos.x >= mDestActionPos.x - mSrcActionPos.x)
		            {
		                // Snaps to the exact landing spot, which removes any overshoot from the
		                // last frame.
		                mTurelyObject.transform.localPosition = mSrcObjPos + (mDestActionPos - mSrcActionPos);
		                mIsStartAction = false;
		                animation["Jump3"].speed = 1;
                		animation.PlayQueued("Jump3",QueueMode.PlayNow);
		                // Falls back to "Attack" when this unit has no clip named mEndMoveAnimate;
		                // either clip is queued behind Jump3.
		                if(animation[mEndMoveAnimate] == null)
		                {
		                	animation["Attack"].speed = 1;
		                	animation.PlayQueued("Attack");
		                }
		                else
		                {
		                	animation[mEndMoveAnimate].speed = 1;
			                animation.PlayQueued(mEndMoveAnimate);
		                }
		                if(mManager != null)
	                		mManager.endForGo(mRoundIndex,mActIndex);
		            }
				}
				//如果刚才是镜面，那么
				else
				{
					if(mTurelyObject.transform.localPosition.x - mSrcObjPos.x <= mDestActionPos.x - mSrcActionPos.x)
					{
						mTurelyObject.transform.localPosition = mSrcObjPos + (mDestActionPos - mSrcActionPos);
		                mIsStartAction = false;
		                animation["Jump3"].speed = 1;
                		animation.PlayQueued("Jump3",QueueMode.PlayNow);
		                if(animation[mEndMoveAnimate] == null)
		                {
		                	animation["Attack"].speed = 1;
		                	animation.PlayQueued("Attack");
		                }
		                else
		                {
		                	animation[mEndMoveAnimate].speed = 1;
			                animation.PlayQueued(mEndMoveAnimate);
		                }
		                if(mManager != null)
		                	mManager.endForGo(mRoundIndex,mActIndex);
		            }
				}
			}
			
            else if(mActionType == ActionType._Back_)
            {
            	//如果刚才时候没有镜面
            	gameObject.transform.parent.localPosition += mCurSpeed * Time.deltaTime;
	            mCurSpeed.y += -sGravity*Time.deltaTime;
	            // Direction test for the return trip; arrival is when x passes back over
	            // mSrcObjPos.
	            if(mDestActionPos.x - mSrcActionPos.x <= 0)
	            {
		            if (gameObject.transform.parent.localPosition.x>=mSrcObjPos.x)
		            {
		                // Lands exactly at the start and flips the x scale back to undo the
		                // turn-around from jumpBack, then ends the turn and destroys mounted
		                // effects.
		                gameObject.transform.parent.localPosition = mSrcObjPos;
		                mIsStartAction = false;
		                Vector3 tempScale = gameObject.transform.parent.localScale;
		                tempScale.x = -tempScale.x;
		                gameObject.transform.parent.localScale = tempScale;
		                animation.Play("Send");
		                endForAll();
		                endForAction();
		                clearEffects();
		            }
	            }
	            else
	            {
	            	if (gameObject.transform.parent.localPosition.x<=mSrcObjPos.x)
		            {
		                gameObject.transform.parent.localPosition = mSrcObjPos;
		                mIsStartAction = false;
		                Vector3 tempScale = gameObject.transform.parent.localScale;
		                tempScale.x = -tempScale.x;
		                gameObject.transform.parent.localScale = tempScale;
		                animation.Play("Send");
		                endForAll();
		                endForAction();
		                clearEffects();
		            }
	            }
            }
		}
		
	}
	
	
	/// <summary>
	/// With isMove set, turns the unit around and starts the Back arc, doing nothing while another
	/// arc is running; otherwise it ends the turn on the spot.
	/// </summary>
	public void jumpBack()
	{
		if(isMove)
		{
		if(!mIsStartAction)
		{
			//防止点错位置
			Transform node = findChild(gameObject.transform,"Bip01");
			// Adds the root bone's world x offset from the unit root, so the return accounts for
			// where the attack animation left the body.
			mDestActionPos.x += node.position.x - mTurelyObject.transform.position.x;
			// Velocity points from the destination to the source, with the same arc time and jump
			// power as the outward jump.
			mCurSpeed = (mSrcActionPos - mDestActionPos)/sActionTime*sPerTime;
			sGravity = sJumpPower*2/sActionTime*sPerTime;
			mCurSpeed.y = sJumpPower;
			endForAttack();
			float actionDistance = Mathf.Abs(mDestActionPos.x - mSrcActionPos.x);
			if(actionDistance <= 0.01f)
			{
				mAttackDistanceFixTime /= actionDistance/13;
			}
			animation["Jump2"].speed = mAttackDistanceFixTime;
			animation.PlayQueued("Jump2",QueueMode.PlayNow);
			mIsStartAction = true;
			
			// Flipping the x scale turns the unit to face home; the parent is then placed at the
			// landing spot computed from the adjusted destination, and the arc starts from there.
			Vector3 tempScale = gameObject.transform.parent.localScale;
            tempScale.x = -tempScale.x;
            gameObject.transform.parent.localScale = tempScale;
			gameObject.transform.parent.localPosition = mSrcObjPos + (mDestActionPos - mSrcActionPos);
			mActionType = ActionType._Back_;
            //揍完敌人退回镜面处理
		}
		}
		else
		{
			mIsStartAction = false;
            animation.Play("Send");
            endForAttack();
            endForAll();
            endForAction();
            clearEffects();
		}
	}
	
	/// <summary>
	/// Restores the destination saved before jumpToAttack added the landing offset.
	/// </summary>
	private void endForAction()
	{
		mDestActionPos = mLastDestActionPos;
	}
	
	private void endForAttack()
	{
		if(mManager != null)
			mManager.endForAttack(mRoundIndex,mActIndex);
	}
	
	public bool mIsEndAction = false;
	/// <summary>
	/// Clears the acting state, reports the end to BattleManager with mIsEndAction, and returns the
	/// unit to its saved start.
	/// </summary>
	private void endForAll()
	{
		mIsActing = false;
		viewHpPercent = 0;
		if(mManager != null)
			mManager.endForAll(mRoundIndex,mActIndex,mIsEndAction);
		resetPosition();
	}
	
	public void resetPosition()
	{
		if(mTurelyObject)
		{
			mTurelyObject.transform.localPosition = mSavePosition;
		}
	}
	
	// Use this for initialization
	void Start () {
		// The parent is the unit root that moves, flips and is reset, and its local and world
		// positions at this point become the reset targets.
		mTurelyObject = gameObject.transform.parent.gameObject;
		mDamagerNode = findChild(base.transform,"damageNode");
		if(mTurelyObject)
		{
			mSavePosition = mTurelyObject.transform.localPosition;
			mSaveWorldPosition = mTurelyObject.transform.position;
		}
		
		// The camera is found by the MainCamera tag; when none is found, mMainCamera keeps its
		// inspector value.
		GameObject cameraObj = GameObject.FindGameObjectWithTag("MainCamera");
		if(cameraObj)
		{
			mMainCamera = cameraObj;
		}
	}
	
	void test()
	{
		begin();
	}
	
	public bool mIsActing = false;
	public int mActIndex = 0;
	public int mRoundIndex = 0;
	/// <summary>
	/// Starts this unit's turn. Heal/buff units never move. Moving units only prepare Jump1 and the
	/// Jump2 timing here, and the jump itself comes from a later jumpToAttack. All other units
	/// attack in place.
	/// </summary>
	public void begin()
	{
		viewHpPercent = 0;
		mIsActing = true;
		if(isRecureHpOrBuff)
		{
			isMove = false;
			if(mEndMoveAnimate.Equals("Skill"))
			{
				ExComboEffext();

				blackScreenBegin();
				animation.PlayQueued("Send",QueueMode.PlayNow);
				// Invoke calls by method name, so renaming the mid or end methods breaks the chain
				// without a compile error. The skill variant waits 1.5 s before its effect step,
				// then 0.5 s; the plain variant waits 0.5 s, then another 0.5 s.
				Invoke("midForRecureHpOrBuff_Before",1.5f);
			}
			else
			{
				animation.PlayQueued("Send",QueueMode.PlayNow);
				playEffect("0Skin+effect/effect/WLCS/Blend_ energy_Z");
				Invoke("midForRecureHpOrBuff",0.5f);
			}
		}
		else if(isMove)
		{
			animation["Jump1"].speed = 1;
			animation.Play("Jump1");
			animation["Jump2"].speed = 1;
			sActionTime = animation["Jump2"].length;
			mAttackDistanceFixTime = 1;
		}
		else
		{
			
			if(animation[mEndMoveAnimate] == null)
            {
                animation.PlayQueued("Attack",QueueMode.PlayNow);
            }
            else
            {
                animation.PlayQueued(mEndMoveAnimate,QueueMode.PlayNow);
            }
		}
		
	}
	
	private void midForRecureHpOrBuff_Before()
	{
		playEffect("0Skin+effect/effect/WLCS/Blend_ energy_Z");
		Invoke("endForRecureHpOrBuff",0.5f);
	}
	
	private void midForRecureHpOrBuff()
	{
		playEffect("1Skin+effect/effect/WLCS/Blend_ energy_B");
		GameSound.sPlaySound("Music/jiaxue",3);
		Invoke("endForRecureHpOrBuff",0.5f);
	}
	
	/// <summary>
	/// Ends a heal/buff turn; the black screen is ended only for skill units, which matches the
	/// condition under which begin darkened it.
	/// </summary>
	private void endForRecureHpOrBuff()
	{
		if(mEndMoveAnimate.Equals("Skill"))
		{
			endBlackScreen();
		}
		mIsStartAction = false;
		animation.Play("Send");
		endForAttack();
		endForAll();
		endForAction();
		clearEffects();
	}
	
	public void scaleJump(float scale)
	{
		mAttackDistanceFixTime = scale;
	}
	
	/// <summary>
	/// Script "power+scale": the scale is set first because jumpToAttack reads it, so "1.5+2" plays
	/// Jump2 at double speed over half the clip length.
	/// </summary>
	public void jumpToAttackAndScale(string script)
	{
		int n = script.IndexOf("+");
		if(n==-1)
		{
			return;
		}
		string time = script.Substring(0,n);
		string result = script.Substring(n+1);
		
		float distance = float.Parse(time);
		float time2 = float.Parse(result);
		
		scaleJump(time2);
		jumpToAttack(distance);
	}
	
	/// <summary>
	/// The script has up to seven '+'-separated fields: percent, knockback, hurt clip, node, effect
	/// path, sound and shake, as in "0.3+2+Hurt+damageNode+fx/spark+1hit+0.5". Each field is
	/// applied as soon as it is parsed, so a shorter script still runs the earlier steps.
	/// </summary>
	public void hit(string script)
	{
		string act = "Hurt";
		float percent = 0.1f;
		string effect = string.Empty;
		float shake = 0.5f;
		float kickBack = 2;
		int n = script.IndexOf("+");
		
		if(n==-1)
		{
			return;
		}
		string temp = script.Substring(0,n);
		percent = float.Parse(temp);
		damagePercent(percent);
		
		temp = script.Substring(n+1);
		n = temp.IndexOf("+");
		if(n==-1)
		{
			return;
		}
		string temp2 = temp.Substring(0,n);
		kickBack = float.Parse(temp2);
		kickBackTarget(kickBack);
		
		temp = temp.Substring(n+1);
		n = temp.IndexOf("+");
		if(n==-1)
		{
			return;
		}
		act = temp.Substring(0,n);

		PlayAnimate("1"+act);
		
		temp = temp.Substring(n+1);
		n = temp.IndexOf("+");
		if(n==-1)
		{
			return;
		}
		string effect2 = temp.Substring(0,n);
		
		effect2+="+";
		temp = temp.Substring(n+1);
		n = temp.IndexOf("+");
		if(n==-1)
		{
			return;
		}
		effect2 += temp.Substring(0,n);
		
		
		// Node and path are rejoined with '+' and prefixed with '1', so playEffect places the
		// effect on every target.
		playEffect("1"+effect2);
		
		temp = temp.Substring(n+1);
		n = temp.IndexOf("+");
		if(n==-1)
		{
			return;
		}
		string soundA = temp.Substring(0,n);
		playSound(soundA);
		
		// The search repeats on the same string, so the shake value is whatever follows the sound
		// field.
		n = temp.IndexOf("+");
		if(n==-1)
		{
			return;
		}
		string temp3 = temp.Substring(n+1);
		shake = float.Parse(temp3);
		shakeCamera(shake);
	}
	
	/// <summary>
	/// Delayed versions of other methods; Invoke uses the method name, so the target names must
	/// stay exactly as written.
	/// </summary>
	private void delayCall_endKick(float time)
	{
		Invoke("endKick",time);
	}
	
	private void delayCall_cameraResetPos(float time)
	{
		Invoke("cameraResetPos",time);
	}
	
	private void delayCall_endBlackScreen(float time)
	{
		Invoke("endBlackScreen",time);
	}
	
	private void delayCall_jumpBack(float time)
	{
		Invoke("jumpBack",time);
	}
	
	private void delayCall_clearEffects(float time)
	{
		Invoke("clearEffects",time);
	}
	
	
	/// <summary>
	/// Stops the unit at once: clip speeds go back to 1, arcs stop, and pending Invoke calls are
	/// cancelled. The black screen is released only if this unit holds it, which keeps the shared
	/// count right.
	/// </summary>
	public void resetAnimation()
	{
		animation["Jump1"].speed =1;
        animation["Jump2"].speed = 1;
        animation.Play("Send");
		mIsStartAction = false;
		if(mIsShadow)
		endBlackScreen();
		StopAllCoroutines();
		CancelInvoke();
	}
	
	/// <summary>
	/// In-place attack with the same clip fallback as begin; clearing isMove makes a later jumpBack
	/// end the turn without moving.
	/// </summary>
	public void noMoveAttack()
	{
		isMove = false;
		if(animation[mEndMoveAnimate] == null)
		{
			animation.PlayQueued("Attack",QueueMode.PlayNow);
		}
		else
		{
			animation.PlayQueued(mEndMoveAnimate,QueueMode.PlayNow);
		}
	}
}
