/*
 * Loads the "TalentTemplate" table into HeroWantedData rows and talks to the server through three
 * request and reply pairs: command 301001 fetches the three invite slots and the credit, 301003
 * makes an invite, and 301005 exchanges credit for a reward. Each *MsgForSend builds a JSON with
 * "c" and hands itself to LoadDataBase. Its SetData passes the reply's Json to the
 * HeroWantedSystem singleton, which parses it with the matching *MsgForReceive. The singleton then
 * updates its slots, credit and mCanWanted flag, the player's GameData and, when the window
 * exists, HeroWantedUI. The singleton is registered with EEUIRoot's tick list on creation, so
 * onUpdate counts slot cooldowns down while the window is closed.
 */
using UnityEngine;
using System;

/// <summary>
/// 邀请武将数据。
/// </summary>
public class HeroWantedInfoData
{
	public int type { get; set; }
	public int num { get; set; }
	/// <summary>
	/// A float so onUpdate can subtract frame time from it; Receive fills it from an integer.
	/// </summary>
	public float cd { get; set; }
	public int first { get; set; }
}

public class HeroWantedResult
{
	public int hasNum;			/// 剩余使用次数
	public int cd;				/// CD时间
	public BoxCO box;			/// 战斗服产生的掉落
	public int gold;			///	金币数量
	public int point;			///	元宝数量
	public int score;			/// 积分数量（打开界面）
	/// <summary>
	/// Read only when the reply has a "first" key, so it stays 0 otherwise.
	/// </summary>
	public int first;
}

public class CreditData
{
	public int id{get;set;}
	public int needCredit{get;set;}
}

/// <summary>
/// 继承自接口EEJsonObjectInterface，json变员变量映射关系。
/// </summary>
public class HeroWantedData : EEJsonObjectInterface
{
	/// 编号
	public int id;
	/// 类型 1.金币 2.元宝 3.兑换积分
	public int type;
	/// 最大数量
	public int num;
	/// CD时间
	public int cd;
	/// 消耗值
	public int gold;
	/// 消耗值
	public int point;
	/// 可用积分
	public int talentScore;
	
	/// <summary>
	/// 初始化成员。
	/// </summary>
	public bool fromJson(EEJson json)
	{
		json.getValue("id",			out id);
		json.getValue("type",		out type);
		json.getValue("num",		out num);
		json.getValue("cd",			out cd);
		json.getValue("gold",		out gold);
		json.getValue("point",		out point);
		json.getValue("talentScore",out talentScore);
		
		// Returns true without checking what any getValue call returned.
		return true;
	}
	
	/// <summary>
	/// 对象数组数据填充，将json.entries的数组数据转换为对象数据。
	/// </summary>
	static public HeroWantedData[] GetArray (EEJson json, string key)
	{
		EEJson entries = null;
		
		json.getValue(key, out entries);
		// A null entries makes the other overload return null rather than an empty array.
		return GetArray(entries);
	}
	
	/// <summary>
	/// 对象数组数据填充。
	/// </summary>
	static public HeroWantedData[] GetArray (EEJson json)
	{
		if (json == null)
			return null;
		
		// One object per element, in the JSON's order, each filled by fromJson.
		HeroWantedData[] aDataArray = new HeroWantedData[json.Count()];
		
		for (int i = 0; i < aDataArray.Length; i++)
		{
			aDataArray[i] = new HeroWantedData();
			aDataArray[i].fromJson(json.getAt(i));
		}
		return aDataArray;
	}
}


public class HeroWantedGetInfomationMsgForSend: DataBase
{
	public HeroWantedGetInfomationMsgForSend() : base(null)
	{}
	
	public void Send(UnityEngine.Object obj, string str)
	{
		EEJson json = EEJsonCreator.createJson();
		// "c" is the command number the server dispatches on; this request carries nothing else.
		json.setValue("c", 301001);
		
		SendJson = json;
		
		LoadDataBase.loadDataBase.SendData(this);
	}
	
	public override void SetData ()
	{
		// Passes this object's Json to HeroWantedSystem.onDataSynchronize.
		HeroWantedSystem.getInstance().onDataSynchronize(this.Json);
	}
}

/// <summary>
/// 选择邀请请求类。
/// </summary>
public class HeroWantedSelectMsgForSend: DataBase
{
	public int	id;
	public int	type;
	
	public HeroWantedSelectMsgForSend() : base(null)
	{}
	
	public void Send(UnityEngine.Object obj, string str)
	{
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 301003);
		json.setValue("id", id);
		// type is 1 or 0, converted from the bool given to sendMsgForSelectWanted.
		json.setValue("type", type);
		
		SendJson = json;
		
		LoadDataBase.loadDataBase.SendData(this);
	}
	
	public override void SetData ()
	{
		HeroWantedSystem.getInstance().onSelectWantedRecive(this.Json);
	}
}
/// <summary>
/// 捉妖记兑换装备或武将数据
/// </summary>
public class HeroWantedConvertMsgForSend: DataBase
{
	public int	id;
	
	public HeroWantedConvertMsgForSend() : base(null)
	{}
	
	public void Send(UnityEngine.Object obj, string str)
	{
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 301005);
		// id names the exchange entry to buy with credit.
		json.setValue("id", id);
		
		SendJson = json;
		
		LoadDataBase.loadDataBase.SendData(this);
	}
	
	public override void SetData ()
	{
		HeroWantedSystem.getInstance().onConvertRecive(this.Json);
	}
}

/// <summary>
/// 邀请界面返回类。
/// </summary>
public class HeroWantedGetInfomationMsgForReceive
{
	public int					rs;
	public int					score;
	public HeroWantedInfoData[] data = new HeroWantedInfoData[3];
	
	public bool Receive (EEJson json)
	{
		json.getValue("rs", out rs);
		// An rs below 1 is a failure: Receive returns false and leaves score and data unset.
		if (rs < 1)
			return false;

		json.getValue("score", out score);
		
		string r;
		json.getValue("result", out r);
		// "result" holds the slots separated by ';', each "type,num,cd" with an optional fourth
		// "first". Example: "1,5,0;2,3,120,1" gives slot 0 type 1, num 5, cd 0 and slot 1 type 2,
		// num 3, cd 120, first 1. data has three entries, so the string must have at most three
		// parts.
		string[] t = r.Split(";"[0]);
		for (int i = 0; i < t.Length; i++)
		{
			data[i] = new HeroWantedInfoData();
			
			string[] a = t[i].Split(","[0]);
			data[i].type = int.Parse(a[0]);
			data[i].num = int.Parse(a[1]);
			data[i].cd = int.Parse(a[2]);
			if (a.Length > 3)
				data[i].first = int.Parse(a[3]);
		}
		return true;
	}
}

/// <summary>
/// 选择邀请返回类。
/// </summary>
public class HeroWantedSelectMsgForReceive
{
	public int				rs;
	public int				id;
	public HeroWantedResult	data = new HeroWantedResult();
	
	public bool Receive (EEJson json)
	{
		json.getValue("rs", out rs);
		if (rs < 1)
			return false;
		
		json.getValue("hasNum",	out data.hasNum);
		json.getValue("cd",		out data.cd);
		EEJson json1 = null;
		// When the reply has no "box", data.box stays null.
		if (json.getValue("box", out json1))
		{
			data.box = new BoxCO();
			data.box.fromJson(json1);
		}
		json.getValue("gold",	out data.gold);
		json.getValue("point",	out data.point);
		json.getValue("score",	out data.score);
		if (json.hasKey("first"))
		json.getValue("first",	out data.first);
		// Without an "id" key, id stays 0 and onSelectWantedRecive then updates no slot.
		if (json.hasKey("id"))
			json.getValue("id", out id);
		
		return true;
	}
}
/// <summary>
/// 兑换返回数据
/// </summary>
public class HeroWantedConvertMsgForReceive
{
	public int				rs;
	public BoxCO	box;
	public int	score;
	
	public bool Receive (EEJson json)
	{
		json.getValue("rs", out rs);
		if (rs < 1)
			return false;
		
		json.getValue("score",	out score);

		EEJson json1 = null;
		if (json.getValue("box", out json1))
		{
			box = new BoxCO();
			box.fromJson(json1);
		}
		
		return true;
	}
}


public class HeroWantedSystem : UIInterface
{
	private HeroWantedData[]					mStaticData;
	private HeroWantedUI						mUI = null;

	public static bool							needUpdateUI = false;

	/// <summary>
	/// The last successful info reply, kept until a window exists; createUI hands it over, and
	/// onDataSynchronize clears it once an open window has it.
	/// </summary>
	private HeroWantedGetInfomationMsgForReceive mInfoReceive;				// 数据备用。

	public int                                  mCreditNum;                 // 积分

	private bool _mCanWanted = false;

	/// <summary>
	/// 邀请数据。
	/// </summary>
	private HeroWantedInfoData[] mWantedData =  new HeroWantedInfoData[3];

	/// <summary>
	/// The main camera's local position saved by createUI and put back when onClose releases the
	/// window.
	/// </summary>
	private Vector3 camPos = new Vector3();

	/// <summary>
	/// Lets the guide step 3,3 be re-shown only once, after the first select reply that finds it
	/// current.
	/// </summary>
	private bool isShowIdt = true;

	/// <summary>
	/// 初始化静态数据。 
	/// </summary>
	public void initStaticData()
	{
		TextAsset aTxt = ResManager.getData("TalentTemplate");
		mStaticData = HeroWantedData.GetArray(EEJsonCreator.parse(aTxt.text));
	}
	
	public HeroWantedSystem()
	{
	}
	
	/// <summary>
	/// 是否可以邀请。
	/// </summary>
	public bool mCanWanted
	{
		get { return _mCanWanted; }
		set 
		{
			// The button sprite and ShowNameUI2 flag are only touched when the value changes; the
			// field is assigned either way.
			if(_mCanWanted != value)
			{
				ShowNameUI2.isUpdate = true;
				ToolManager.SetBtnSprite(BtnType.activity,value);
			}
			_mCanWanted = value;
		}
	}
	
	public bool getCanWanted()
	{
		return mCanWanted;
	}
	
	private static HeroWantedSystem mInstance = null;

	/// <summary>
	/// 获取单例对象。
	/// </summary>
	public static HeroWantedSystem getInstance()
	{
		if (mInstance == null)
		{
			// Created lazily: static data loads once here, and addTicksCall ignores a second
			// registration.
			mInstance = new HeroWantedSystem();
			mInstance.initStaticData();
			EEUIRoot.addTicksCall(mInstance);
		}
		return mInstance;
	}

	public override bool onOpen()
	{
		// A second open returns true without resending the request.
		if (getIsOpen())
			return true;
		
		mIsOpen = true;
		
		// The request goes out before the window loads, so its reply may arrive before or after
		// createUI; mInfoReceive covers both orders.
		sendMsgForSynchronizeData();

		if (EEUIRoot.sInstance != null)
		{
			UILayerRoot aLayerUI = EEUIRoot.getLayer(8);
			// Shows a waiting indicator on layer 8 while loading; onDataSynchronize and onClose
			// close it.
			if (aLayerUI)
				WaitingLoad.showWaiting(aLayerUI.transform);
			ResManager.createRes(
				"WXQY/assets/ui/HeroWanted.ui"
				, "uiRoot"
				, "GUI/HeroWanted/prefab/uiRoot"
				, this.createUI
				, null);
		}
		return true;
	}
	
	private void createUI(UnityEngine.Object resObj, params object[] parm)
	{
		UILayerRoot aLayer = EEUIRoot.getLayer(mDestUILayer);
		// The target layer is read once and reset to 0; the callback does nothing when a window
		// already exists or the layer is missing.
		mDestUILayer = 0;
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
				mUI = mNewOb.GetComponent<HeroWantedUI>();
				
				if (mInfoReceive != null)
					mUI.onDataSynchronize(mInfoReceive);

				GameObject mMainCamera = GameObject.FindGameObjectWithTag("MainCamera");
				if (mMainCamera)
				{
					camPos = mMainCamera.transform.localPosition;
					// The main camera moves to (10000, 10000, 10000) while the window is open.
					mMainCamera.transform.localPosition = new Vector3(10000, 10000, 10000);
				}
			}
		}
	}

	public override void onClose(bool isRelease)
	{
		// A release destroys the window and its shown hero, frees the prefab resource and restores
		// the camera; otherwise the window is only hidden and mUI is kept.
		SZBuildingManager.IsShowExplain = true;
		WaitingLoad.closeShow();
		
		if (isRelease)
		{
			if (mUI != null)
			{
				if(mUI.mShowHeroObject)
				{
					GameObject.Destroy(mUI.mShowHeroObject);
				}
				DestroyImmediate(mUI.gameObject, true);

				DestroyPrefabUIManager.DestroyRes("WXQY/assets/ui/HeroWanted.ui");

				GameObject mMainCamera = GameObject.FindGameObjectWithTag("MainCamera");
				if (mMainCamera)
				{
					mMainCamera.transform.localPosition = camPos;
				}

				mUI = null;
			}
		}
		else
		{
			if (mUI != null)
			{
				if(mUI.mShowHeroObject)
				{
					GameObject.Destroy(mUI.mShowHeroObject);
				}
				mUI.gameObject.SetActive(false);
			}
		}

		UnityEngine.Resources.UnloadUnusedAssets();//Destroy and unload all unused static assets
	}
	
	public void sendMsgForSynchronizeData()
	{
		HeroWantedGetInfomationMsgForSend dataSend = new HeroWantedGetInfomationMsgForSend();
		
		dataSend.Send(null, "onDataSynchronize");
	}
	
	public void onDataSynchronize(EEJson json)
	{
		mInfoReceive = new HeroWantedGetInfomationMsgForReceive();
		// On success the three slots and credit are replaced and mCanWanted recomputed;
		// WaitingLoad closes even when Receive fails.
		if( mInfoReceive.Receive(json))
		{
			mCreditNum = mInfoReceive.score;
			mWantedData[0] = mInfoReceive.data[0];
			mWantedData[1] = mInfoReceive.data[1];
			mWantedData[2] = mInfoReceive.data[2];
			SetCanWanted();

			if (mUI)
			{
				mUI.onDataSynchronize(mInfoReceive);
				mInfoReceive = null;
			}
			MainUI.needUpdateUI = true;
		}
		
		WaitingLoad.closeShow();
	}

	private void SetCanWanted()
	{
		// True when any slot has uses left and no cooldown. Example: slots (num 0, cd 0), (num 2,
		// cd 30), (num 1, cd 0) give true through the third.
		if(( mWantedData[0].num > 0 && mWantedData[0].cd == 0 ) || 
			( mWantedData [1].num > 0 && mWantedData[1].cd == 0 ) || 
			( mWantedData [2].num > 0 && mWantedData [2].cd == 0 ))
		{
			mCanWanted = true;
		}
		else{
			mCanWanted = false;
		}
	}
	public void sendMsgForSelectWanted(int id, bool type)
	{
		new HeroWantedSelectMsgForSend() {
			id = id, type = type ? 1 : 0
		}.Send(null, "onSelectWantedRecive");
	}

	public void onSelectWantedRecive(EEJson json)
	{
		HeroWantedSelectMsgForReceive selectSend = new HeroWantedSelectMsgForReceive();
		if (selectSend.Receive(json))
		{
			// The id is 1-based, so id 2 updates mWantedData[1]; a zero cd in the reply leaves the
			// running countdown as it is, while num is always taken from hasNum.
			if(selectSend.id > 0 && selectSend.data.cd != 0)
			{
				mWantedData[(selectSend.id - 1)].cd = selectSend.data.cd;
			}
			if (selectSend.id > 0)
				mWantedData[(selectSend.id - 1)].num = selectSend.data.hasNum;
			if (mUI)
				mUI.onSelectWantedRecive(selectSend);
			// Only the first hero (box type 2) or hero soul (type 4) goes into GameData; other
			// types add nothing here.
			if (selectSend.data.box.type == 2)
			{
				GameData.AddHero(selectSend.data.box.heros[0]);
			}
			else if (selectSend.data.box.type == 4)
			{
				GameData.role.AddHeroSoul(selectSend.data.box.heroSoulItem[0]);
			}
			SetCanWanted();
			// Gold and point replace the role's totals rather than adding to them.
			GameData.role.gd = selectSend.data.gold;
			GameData.role.yb = selectSend.data.point;
			MainUI.needUpdateUI = true;
			GuanKaUIInfo.needUpdateUI = true;
			mCreditNum = selectSend.data.score;
		}
		
		if(isShowIdt == true)
		{
			// Runs whether or not Receive succeeded: if the current guide item is 3 at step 3, the
			// guide panel is re-shown at 3,3.
			if(GameData.currIdtItem != null)
			{	
				if(GameData.currIdtItem.id == 3 && GameData.currIdtItem.stepId == 3 )
				{
					isShowIdt = false;
					GameData.HideIdtPanel();
					GameData.ShowIdtPanel(3,3);
				}
			}
		}
	}
	/// <summary>
	/// 兑换
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void sendMsgForConvert(int id)
	{
		new HeroWantedConvertMsgForSend() {
			id = id
		}.Send(null, "onConvertRecive");
	}
	
	public void onConvertRecive(EEJson json)
	{
		HeroWantedConvertMsgForReceive convertSend = new HeroWantedConvertMsgForReceive();
		if (convertSend.Receive(json))
		{
			if (mUI)
				mUI.onConvertRecive(convertSend);
			// Type 2 adds the hero and type 1 the goods to the bag; any other type is taken as a
			// hero soul.
			if (convertSend.box.type == 2)
			{
				GameData.AddHero(convertSend.box.heros[0]);
			}
			else if (convertSend.box.type == 1)
			{
				GameData.BBGoods.Add(convertSend.box.goods[0]);
			}
			else
			{
				GameData.role.AddHeroSoul(convertSend.box.heroSoulItem[0]);
			}
			mCreditNum = convertSend.score;
		}
	}

	public override void onUpdate(float dtTime)
	{
		if ( mUI == null )
		{
			// Counts down only while no window exists. Example: cd 1.5 with frames of 0.5 s
			// reaches 0 after three frames, and with num above 0 mCanWanted turns true; a slot at
			// or below 0 is then skipped.
			for ( int i = 0; i < 3; i++ )
			{
				HeroWantedInfoData item = mWantedData[i];
				if ( item != null && item.cd > 0 )
				{
					item.cd -= Time.deltaTime;
					if ( item.cd <= 0 && item.num > 0 )
					{
						mCanWanted = true;
						MainUI.needUpdateUI = true;
					}
				}
			}
		}
	}

	public HeroWantedData[] getWantedData()
	{
		return mStaticData;
	}

	public int[] getCredit()
	{
		int[] aWantedCreditArr = new int[4];
		// Rows 3 to 6 of the table give the four exchange costs and rows 0 to 2 the slots' maximum
		// uses, so the table needs at least seven rows.
		aWantedCreditArr[0] = mStaticData[3].talentScore;
		aWantedCreditArr[1] = mStaticData[4].talentScore;
		aWantedCreditArr[2] = mStaticData[5].talentScore;
		aWantedCreditArr[3] = mStaticData[6].talentScore;
		return aWantedCreditArr;
	}

	public int[] getMaxNumbers()
	{
		int[] aWantedMaxNumArr = new int[3];
		aWantedMaxNumArr[0] = mStaticData[0].num;
		aWantedMaxNumArr[1] = mStaticData[1].num;
		aWantedMaxNumArr[2] = mStaticData[2].num;

		return aWantedMaxNumArr;
	}

	public HeroWantedData getData (int index)
	{
		// Null before static data is loaded; index is not range-checked.
		if (mStaticData != null)
		{
			return mStaticData[index];
		}
		return null;
	}

	public void showHeroResult (HeroObject obj)
	{
		// The three overloads share one callback; the second parameter picks the view: 0 hero, 1
		// goods, 2 hero soul.
		ResManager.createRes( "WXQY/assets/ui/PopPanel.ui", "HuoDeXK", "GUI/PopPanel/prefab/HuoDeXK", this.creteUIForShowHero, new object[]{ obj, 0 } );
	}
	
	public void showHeroResult (Goods obj)
	{
		ResManager.createRes( "WXQY/assets/ui/PopPanel.ui", "HuoDeZB", "GUI/PopPanel/prefab/HuoDeZB", this.creteUIForShowHero, new object[]{ obj, 1 } );
	}
	
	public void showHeroResult (HeroSoulItem obj)
	{
		ResManager.createRes( "WXQY/assets/ui/PopPanel.ui", "HuoDeHunPo", "GUI/PopPanel/prefab/HuoDeHunPo", this.creteUIForShowHero, new object[]{ obj, 2 } );
	}
	
	private void creteUIForShowHero (UnityEngine.Object resObj, params object[] parm)
	{
		UILayerRoot aLayerUI = EEUIRoot.getLayer(8);
		if (aLayerUI == null)
			return;
		
		if (resObj)
		{
			GameObject mNewOb = Instantiate (resObj) as GameObject;
			if (mNewOb)
			{
				mNewOb.transform.parent = aLayerUI.transform;
				// The popup goes on layer 8 at z -40, against the window's -5.
				mNewOb.transform.localPosition = new Vector3 (0, 0, -40);
				mNewOb.transform.localRotation = Quaternion.identity;
				mNewOb.transform.localScale = Vector3.one;

				int type = (int)parm[1];
				switch(type)
				{
				case 0:
				{
					ShowXiaKeInfo info = mNewOb.GetComponent<ShowXiaKeInfo>();
					
					if (info)
					{
						info.showHero( (HeroObject)parm[0] );
					}
					break;
				}
				case 1:
				{
					ShowItemInfo info = mNewOb.GetComponent<ShowItemInfo>();
					
					if (info)
					{
						info.showEquip( (Goods)parm[0] );
					}
					break;
				}
				case 2:
				{
					ShowHunPoInfo info = mNewOb.GetComponent<ShowHunPoInfo>();
					
					if (info)
					{
						info.showHunPo( (HeroSoulItem)parm[0] );
					}
					break;
				}
				}
			}
		}		
	}
}
