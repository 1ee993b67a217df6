/*
 * Runs a singleton controller for the meal screen. onOpen requests a server sync, shows a waiting
 * indicator and loads the UI prefab; createUI then places it and hands over any reply that has
 * already arrived. Replies go straight to the open BigMealUI, or, with no UI, set mCanEat and flag
 * the main UI for a refresh. The instance is registered for ticks when it is first created, so
 * onUpdate watches the server hour even while the screen is closed. The eat and wine requests pass
 * the name of their reply handler to Send.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using System.Collections.Generic;
using System;
  
public class BigMealSystem : UIInterface
{
	private BigMealUI							mUI = null;
	private int									mSaveHour;
	/// <summary>
	/// Last parsed sync reply. It is cleared when a request is sent and again after being forwarded
	/// to an open UI, and while it is null getCanEat returns false.
	/// </summary>
	private BigMealGetInfomationMsgForReceive	mInfoReceive;
	/// <summary>
	/// Main camera local position, saved in createUI and put back only on the release path of
	/// onClose.
	/// </summary>
	private Vector3								camPos = new Vector3();
	
	public BigMealSystem()
	{
	}
	
	private bool _mCanEat = false;
	
	public bool mCanEat
	{
		get { return _mCanEat; }
		set { _mCanEat = value; }
	}
	
	/// <summary>
	/// Worked case: with mCanEat true, mSaveHour 18 and infos {2, 0}, there is no 1 and infos[1] is
	/// 0, so the result is true. With infos empty and hour 12 the first branch gives true.
	/// </summary>
	public bool getCanEat()
	{
		// True when the hour has reached 12 or 18 and the last sync allows a meal. Either no meal
		// entry is recorded yet and the current slot is noon, or no code 1 is recorded, infos[1]
		// is 0 and the slot is evening. infos[1] is read only when infos holds at least two
		// entries.
		return mCanEat && mInfoReceive != null && (!((mInfoReceive.infos.Length != 0) && ((new List<int>(mInfoReceive.infos)).Contains(1) || mSaveHour != 12)) || ((!(new List<int>(mInfoReceive.infos)).Contains(1)) && mInfoReceive.infos.Length > 1 && mInfoReceive.infos[1] == 0 && mSaveHour == 18));
	}
	
	private static BigMealSystem mInstance = null;

	/// <summary>
	/// Lazy creation also registers the instance for tick calls, which happens only once because
	/// later calls find mInstance set.
	/// </summary>
	public static BigMealSystem getInstance()
	{
		if (mInstance == null)
		{
			mInstance = new BigMealSystem();
			EEUIRoot.addTicksCall(mInstance);
		}
		return mInstance;
	}

	public override bool onOpen()
	{
		// The sync reply can arrive before or after the prefab loads. createUI forwards a cached
		// reply, and onDataSynchronize forwards directly once mUI exists.
		sendMsgForSynchronizeData();
		
		mIsOpen = true;
		if (EEUIRoot.sInstance != null)
		{
			UILayerRoot aLayerUI = EEUIRoot.getLayer(8);
			if (aLayerUI)
				WaitingLoad.showWaiting(aLayerUI.transform);
			ResManager.createRes(
				"WXQY/assets/ui/BigMeal.ui"
				, "uiRoot"
				, "GUI/BigMeal/prefab/uiRoot"
				, this.createUI
				, null);
		}
		return true;
	}
	
	private void createUI(UnityEngine.Object resObj, params object[] parm)
	{
		// mDestUILayer is read and then reset to 0 before the early return, so a later load uses
		// layer 0 unless it is set again.
		UILayerRoot aLayer = EEUIRoot.getLayer(mDestUILayer);
		mDestUILayer = 0;

		// A second load callback while mUI still exists does nothing, so the screen is never
		// duplicated.
		if (mUI != null || aLayer == null)
			return;
		if (resObj)
		{
			GameObject mNewOb = Instantiate(resObj) as GameObject;
			if (mNewOb)
			{
				mNewOb.transform.parent = aLayer.transform;
				mNewOb.transform.localPosition = new Vector3(0, 0, -5);
				mNewOb.transform.localRotation = Quaternion.identity;
				mNewOb.transform.localScale = Vector3.one;
				mUI = mNewOb.GetComponent<BigMealUI>();
				
				if (mInfoReceive != null)
					mUI.onDataSynchronize(mInfoReceive);
				
				GameObject mMainCamera = GameObject.FindGameObjectWithTag("MainCamera");
				if (mMainCamera)
				{
					camPos = mMainCamera.transform.localPosition;
					// The camera is moved to 10000 on each axis while the screen is up. A
					// non-release close leaves it there.
					mMainCamera.transform.localPosition = new Vector3(10000, 10000, 10000);
				}
			}
		}
	}

	public override void onClose(bool isRelease)
	{
		SZBuildingManager.IsShowExplain = true;
		WaitingLoad.closeShow();
		
		// Release destroys the instance and its resource, restores the camera and requests a new
		// sync. With mUI now null, that reply takes the branch that recomputes mCanEat.
		if (isRelease)
		{
			if (mUI != null)
			{
				DestroyImmediate(mUI.gameObject, true);
				mUI = null;
				DestroyPrefabUIManager.DestroyRes("WXQY/assets/ui/BigMeal.ui");
				
				GameObject mMainCamera = GameObject.FindGameObjectWithTag("MainCamera");
				if (mMainCamera)
				{
					mMainCamera.transform.localPosition = camPos;
				}
				
				sendMsgForSynchronizeData();
			}
		}
		else
		{
			if (mUI != null)
				mUI.gameObject.SetActive(false);
		}
	}
	
	public void sendMsgForSynchronizeData()
	{
		mInfoReceive = null;
		
		BigMealGetInfomationMsgForSend dataSend = new BigMealGetInfomationMsgForSend();

		dataSend.Send(null, "onDataSynchronize");
	}
	
	public void onDataSynchronize(EEJson json)
	{
		mInfoReceive = new BigMealGetInfomationMsgForReceive();
		if (mInfoReceive.Receive(json)) {
			if (mUI) {
				mUI.onDataSynchronize(mInfoReceive);
				// Clearing after forwarding means getCanEat stays false while the UI owns the
				// data.
				mInfoReceive = null;
			} else {
				mCanEat = false;
				bool readEatMorning = false;
				bool readEatAfternoon = false;
				bool readGet = false;
				int readEatNum = 0;
				int readUseType = 0;
				
				// Codes 1 and 2 mark meals and code 3 marks the wine claim. useType picks which
				// code blocks eating. For example, useType 2 with infos {1} gives mCanEat true.
				for (int i = 0; i < mInfoReceive.infos.Length; i++)
				{
					if (mInfoReceive.infos[i] == 1)
					{
						readEatMorning = true;
						readEatNum++;
					}
					else if(mInfoReceive.infos[i] == 2)
					{
						readEatNum++;
						readEatAfternoon = true;
					}
					else if(mInfoReceive.infos[i] == 3)
					{
						readGet = true;
					}
				}
				readUseType = mInfoReceive.useType;
				
				if (mInfoReceive.useType == 1)
				{
					mCanEat = !readEatMorning;
				}
				else if(mInfoReceive.useType == 2)
				{
					mCanEat = !readEatAfternoon;
				}
				else if(mInfoReceive.useType == 3)
				{
					mCanEat = !readGet;
				}
				else
				{
					mCanEat = false;
				}
					
				MainUI.needUpdateUI = true;
			}
		}
		
		// The waiting indicator closes whether or not the reply parsed.
		WaitingLoad.closeShow();

	}
	
	public void sendMsgForEatFood()
	{
		BigMealEatFoodMsgForSend dataSend = new BigMealEatFoodMsgForSend();

		dataSend.Send(null, "onEatFoodRecive");
	}
	
	public void onEatFoodRecive(EEJson json)
	{
		BigMealEatFoodMsgForReceive eatData = new BigMealEatFoodMsgForReceive();
		eatData.Receive(json);
		if (mUI)
			mUI.onEatFoodRecive(eatData);
		// Only rs 1 refreshes the button sprite. getCanEat may return false here if no reply is
		// cached.
		if (eatData.rs == 1)
		{
			ShowNameUI2.isUpdate = true;
			ToolManager.SetBtnSprite(BtnType.eatRice, getCanEat());
		}
	}
	
	public void sendMsgForGetWine()
	{
		BigMealGetWineMsgForSend dataSend = new BigMealGetWineMsgForSend();

		dataSend.Send(null, "onGetWineRecive");
	}
	
	public void onGetWineRecive(EEJson json)
	{
		BigMealGetWineMsgForReceive getWineData = new BigMealGetWineMsgForReceive();
		if (getWineData.Receive(json))
		{
			if (mUI)
				mUI.onGetWineRecive(getWineData);
		}
	}
	
	/// <summary>
	/// mSaveHour makes the true assignment fire once per entry into hour 12 or 18. For example, at
	/// 12:00 it is set, and later ticks in that hour leave mCanEat alone, so a sync result stands.
	/// At 13 it becomes false every tick, and at 18 mSaveHour differs again, so it turns true once
	/// more.
	/// </summary>
	public override void onUpdate(float dtTime)
	{
		if (Role.ServerTime != null)
		{
			DateTime t = Role.ServerTime.Value;
			int h = t.Hour;
			if (h == 12 || h == 18)
			{
				if (mSaveHour != h)
				{
					mSaveHour = h;
					mCanEat = true;
					MainUI.needUpdateUI = true;
					ShowNameUI2.isUpdate = true;
				}
			}
			else
			{
				mCanEat = false;
			}
		}
		else
		{
			Debug.Log("没有得到服务器时间？");
		}
	}
	
}
