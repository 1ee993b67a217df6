/*
 * Drives the stage selection screen: Start requests the adventure data, and UpDataPanel routes
 * server replies by code to GetBigJY, doBattle or doResetGate. GetBigJY groups the returned main
 * gates into cities in GameData.fbData and adds a city item for each one. Selecting a city fills
 * four gate entries via setFBSelect, and selecting a gate shows its details via setJingYingInfo.
 * Resettable gates open a five-stage enemy view filled by setEnterContent, and doBattle turns the
 * battle reply into result data before switching to the battle map. The static selection fields
 * outlive the component, so a reopened screen restores the previous city, gate and view.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BackcopyManage : ManagerBase {

	public BackcopyUI ui;
	/// <summary>
	/// Index 0 to 4 of the enemy stage currently to be fought, written by setGateState.
	/// setEnterContent preselects that entry, and doBattle treats 4, the last stage, as finishing
	/// the gate.
	/// </summary>
	private int nowSelectMob = 0;
    /// <summary>
    /// Static, so it survives the trip to battle and back; closeBackcopy resets it to 0, and
    /// GetBigJY rebuilds the enemy view when it is 1.
    /// </summary>
    public static int nowContent = 0; //当前所在界面 0是主界面 1是介绍敌军界面

    public static int selectMainId = 0; //当前所选主关卡ID
    public static JingYing selectMainGate; //当前所选主关卡精英数据
    public static JingYing selectGate; //当前所选具体小关卡精英数据

	/// <summary>
	/// Starts true and is only ever ANDed with whether the first three gates of a city are passed.
	/// Once any city shows an unpassed gate, it stays false for this instance; setJingYingInfo
	/// reads it when deciding whether to disable entry.
	/// </summary>
	private bool bossState = true;

    /// <summary>
    /// Id of the selected city. While it is empty, GetBigJY picks the first city in GameData.fbData
    /// and stores that city's id here.
    /// </summary>
    public static string selectFbId = string.Empty;

	/// <summary>
	/// Replies whose codes are not listed here reach only the base class.
	/// </summary>
	public override void UpDataPanel( DataBase data )
	{
		base.UpDataPanel( data );
		switch( data.C )
		{
		case 701002:
			GetBigJY(data.Json);
			break;
		case 701004:
			doBattle(data.Json);
			break;
            case 701008:
                doResetGate(data.Json);
            break;
		default:
			break;
		}	
	}

	void OnEnable(){
		LoadDataBase.profilerPanel = this;
	}
	
	/// <summary>
	/// The view remembered in nowContent is shown before any data arrives; GetBigJY fills it once
	/// the reply is processed.
	/// </summary>
	void Start () {
        ui.setContentShow(nowContent, true);

		WaitingLoad.showWaiting();
		//获取精英战冒险信息
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 701001);
		LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));

		ui.mCloseCall = new BackcopyUI.onButtonCall(closeBackcopy);
		ui.mEnterBtCall = new BackcopyUI.onButtonCall(enterGate);
		ui.mResetBtCall = new BackcopyUI.onButtonCall(resetGate);
		ui.mContent_2_BackBtCall = new BackcopyUI.onButtonCall(returnGate);
		ui.mContent_2_EnterBtCall = new BackcopyUI.onButtonCall(enterBattle);

	}

	void Update () {
		
	}

	//处理返回的精英战冒险数据
	public void GetBigJY(EEJson json){

		//init subui
		WaitingLoad.closeShow();
		// Only a reply whose rs is 1 is processed; any other value just closes the waiting
		// indicator. GameData.fbData is cleared first, so each call rebuilds the city grouping
		// from scratch.
		if(json.getInt("rs") == 1){
			GameData.backcopyJson = json;
			GameData.fbData.Clear();
			ui.setContentRealShow(nowContent);
			//解析大关卡列表 格式：大关1ID,状态值;大关2ID,状态值...
			string[] bigGateInfos = json.getString("result").Split(';');
			// Callbacks are assigned rather than added, so calling this again does not stack them.
			foreach(BackcopyCityChildClickItem item in ui.mCityChildClickItems){
				item.setOnSelectCall(new BackcopyCityChildClickItem.onSelected(onSelectBackcopyCityChildItem));
			}
			foreach(BackcopyItem item in ui.mBackcopyItems){
				item.setOnSelectCall(new BackcopyItem.onSelected(onSelectBackcopyItem));
			}
			bool isPassAll = false;
			//遍历大关卡列表 单项格式：大关1ID,状态值;
			for(int i = 0;i < bigGateInfos.Length; i++){
				// An entry such as "12,3" gives id "12" and state "3"; the lookup below appends
				// the character 1 to the id, so it reads key "121". Entries without a comma are
				// skipped.
				string[] bigGateInfo = bigGateInfos[i].Split(',');
				if(bigGateInfo.Length < 2){
					continue;
				}
				//转换为精英战类型
				JingYing temp = GetJY(bigGateInfo[0]+1);
				// Main gates that share a duplicateId form one city. The first one creates a FuBen
				// that copies its icon, gate count and name; later ones are appended to temps in
				// the order they appear in the reply.
				List<FuBen> tempFB = GameData.fbData.FindAll(delegate(FuBen x) { return x.duplicateId.Equals(temp.duplicateId);});
				if(tempFB.Count == 0){
					FuBen fb = new FuBen();
					fb.duplicateId = temp.duplicateId;
					fb.duplicateIcon = temp.duplicateIcon;
					fb.gateNum = temp.gateNum;
					fb.name = temp.gName;
					temp.nowGateNum = bigGateInfo[1];
					fb.temps.Add(temp);
					GameData.fbData.Add(fb);
				}else{
					temp.nowGateNum = bigGateInfo[1];
					tempFB[0].temps.Add(temp);
				}
				// int.Parse throws on a non-numeric state. isPVE becomes true as soon as any main
				// gate has a positive state.
				if( int.Parse(bigGateInfo[1]) > 0){
					isPassAll = true;
				}
			}
			GameData.role.isPVE = isPassAll;

			BackcopyCityItem interestingFB = null;
			//遍历副本列表
			foreach(FuBen fb in GameData.fbData){
				
				BackcopyCityItem item = ui.addCityItem();
				item.setData(fb);
				item.setCardName(fb.name);
				item.setOnSelectCall(new BackcopyCityItem.onSelected(onSelectBackcopyCityItem));
				//设置城市状态
				bool isAllLock = true;
				bool isAllPass = true;
				// A city counts as locked only if every gate is "-1", and as passed only if every
				// gate is "0"; a city with mixed states is neither.
				foreach(JingYing jy in fb.temps){
					if(!jy.nowGateNum.Equals("-1"))
						isAllLock = false;
					if(!jy.nowGateNum.Equals("0")){
						isAllPass = false;
					}
					    
				}
				item.setLock(isAllLock);
				item.setPass(isAllPass);

                //设置选中城市 可以保存先前状态

                if (selectFbId.Equals(String.Empty))
                {
                    // With no earlier choice, the first city is selected. Otherwise only the city
                    // that matches the saved id is selected, and if none matches, no city is
                    // selected.
                    selectFbId = fb.duplicateId;
                    interestingFB = item;
                }
                else if (selectFbId.Equals(fb.duplicateId))
                {
                    interestingFB = item;
                }

			}

			if(interestingFB != null){
				setFBSelect(interestingFB);
			}

		
			// The enemy view is rebuilt after any city selection above has refreshed
			// selectMainGate through setJingYingInfo.
			if (nowContent == 1)
			{
				setEnterContent();
			}
			//新流程提示
			GameData.HideIdtPanel();
			GameData.ShowIdtPanel(7, 4);
		}
	}


	/// <summary>
	/// Expects the city to hold at least four gates in temps: three regular ones counted out of 5
	/// and a fourth counted out of 1. The previously selected main gate is reselected if it belongs
	/// to this city; otherwise index 0 is used.
	/// </summary>
	public void setFBSelect(BackcopyCityItem item){
		foreach(BackcopyCityItem temp in ui.mCityItems)
			temp.setSelect(false);
		item.setSelect(true);
		//处理该副本精英信息
		int state = 0;
		int location = 0;
		if(selectMainGate != null)
			location = selectMainGate.gateId;
		else
			location = (item.getData() as FuBen).temps[0].gateId;
		int realLocation = 0;
		bool b1 = false;
		bool b2 = false;
		bool b3 = false;
		
		//第一小关状态值 -1为锁定 0为通过 >0为当前应开打
		if(!(item.getData() as FuBen).temps[0].nowGateNum.Equals(string.Empty))
			state = int.Parse((item.getData() as FuBen).temps[0].nowGateNum);
		else
			state = 0;
		
        // The counter shows the state minus 1 when the state is positive, and the state itself
        // otherwise. For example, state 3 gives "2/5", passed (0) gives "0/5" and locked (-1)
        // gives "-1/5".
        ui.mCityChildClickItems[0].showText((state > 0 ? (state - 1) : state) + "/5", (item.getData() as FuBen).temps[0].name);
		ui.mCityChildClickItems[0].setData((item.getData() as FuBen).temps[0]);
		ui.mCityChildClickItems[0].setLock((state < 0)?true:false);
		ui.mCityChildClickItems[0].setPass((state == 0)?true:false);
		b1 = (state == 0)?true:false;
		bossState = bossState && (state == 0);
		// realLocation keeps the last index whose gateId matches location, and stays 0 when none
		// matches.
		if((item.getData() as FuBen).temps[0].gateId == location){
			realLocation = 0;
		}
			
		if(!(item.getData() as FuBen).temps[1].nowGateNum.Equals(string.Empty))
			state = int.Parse((item.getData() as FuBen).temps[1].nowGateNum);
		else
			state = 0;
        ui.mCityChildClickItems[1].showText((state > 0 ? (state - 1) : state) + "/5", (item.getData() as FuBen).temps[1].name);
		ui.mCityChildClickItems[1].setData((item.getData() as FuBen).temps[1]);
		ui.mCityChildClickItems[1].setLock((state < 0)?true:false);
		ui.mCityChildClickItems[1].setPass((state == 0)?true:false);
		b2 = (state == 0)?true:false;
		bossState = bossState && (state == 0);
		if((item.getData() as FuBen).temps[1].gateId == location){
			realLocation = 1;
		}
		
		if(!(item.getData() as FuBen).temps[2].nowGateNum.Equals(string.Empty))
			state = int.Parse((item.getData() as FuBen).temps[2].nowGateNum);
		else
			state = 0;
        ui.mCityChildClickItems[2].showText((state > 0 ? (state - 1) : state) + "/5", (item.getData() as FuBen).temps[2].name);
		ui.mCityChildClickItems[2].setData((item.getData() as FuBen).temps[2]);
		ui.mCityChildClickItems[2].setLock((state < 0)?true:false);
		ui.mCityChildClickItems[2].setPass((state == 0)?true:false);
		b3 = (state == 0)?true:false;
		bossState = bossState && (state == 0);
		if((item.getData() as FuBen).temps[2].gateId == location){
			realLocation = 2;
		}

		if(!(item.getData() as FuBen).temps[3].nowGateNum.Equals(string.Empty))
			state = int.Parse((item.getData() as FuBen).temps[3].nowGateNum);
		else
			state = 0;
        ui.mCityChildClickItems[3].showText((state > 0 ? (state - 1) : state) + "/1", (item.getData() as FuBen).temps[3].name);
		ui.mCityChildClickItems[3].setData((item.getData() as FuBen).temps[3]);
		ui.mCityChildClickItems[3].setLock((state < 0)?true:false);
		ui.mCityChildClickItems[3].setPass((state == 0)?true:false);
		if((item.getData() as FuBen).temps[3].gateId == location){
			realLocation = 3;
		}
		// Only the first three pass flags feed the gate lines and bossState; the fourth gate's
		// state affects only its own entry.
		ui.setGateLine(b1, b2, b3);
		
		// Selecting the child entry runs setJingYingInfo, which updates selectMainGate and
		// selectMainId.
		onSelectBackcopyCityChildItem(ui.mCityChildClickItems[realLocation]);
		
	}

	public void setJingYingInfo(JingYing jy){

		//configure right info
		//插入推荐等级
		string desc = string.Empty;
		// Gates that are unset or locked show desc1 instead of the recommended level.
		if(jy.nowGateNum.Equals(string.Empty) || int.Parse(jy.nowGateNum) < 0){
			desc = jy.desc1;
		}else{
			desc = "推荐等级:" + jy.recommendLv;
		}
		ui.setRightInfo(desc, jy.mainGateIcon, jy.desc3, true, jy.desc6);
		
		//selected main gate
		selectMainGate = jy;
		selectMainId = jy.mainGateId;
		//configure detial info

		int state = 0;
		if(jy.nowGateNum != null)
			state = int.Parse(jy.nowGateNum);
		// The countdown appears only for a passed gate (state 0) with a non-zero refreshTime. For
		// example, refreshTime 3 on the 10th at 14:20 gives day 1, hour 9 and minute 40, so 86400
		// + 32400 + 2400 = 121200 seconds.
		if(jy.refreshTime == 0 || state != 0){
			ui.showCDTime(false, 0);
		}else{
			int day = (DateTime.Now.Day % jy.refreshTime);
			int hour = 23 - DateTime.Now.Hour;
			int minute = 60 - DateTime.Now.Minute;

			ui.showCDTime(true, day * 24 * 3600 + hour * 3600 + minute * 60);
		}
		// Reset is offered only for a gate that is resettable and passed. Otherwise entry is
		// disabled only when the gate is not resettable, is locked (-1), and bossState is still
		// true.
		if(jy.canReset == 1 && state == 0){
			ui.showResetMoney(true, jy.resetPoint.ToString());
			ui.setResetButton(true);
			ui.setEnterButton(true);
		}else{
			ui.showResetMoney(false, "0");
			ui.setResetButton(false);
			if(jy.canReset != 1 && state == -1 && bossState){
				ui.setEnterButton(false);
			}else{
				ui.setEnterButton(true);
			}

		}

	}

	public void setEnterContent(){
		//init to sub content
		int nowGateProgress = 0;
		// Requires selectMainGate to be set. Its progress number, with empty counting as 0, is
		// compared with each stage's gateSort below.
		if(!selectMainGate.nowGateNum.Equals(string.Empty))
			nowGateProgress = int.Parse(selectMainGate.nowGateNum);

		//init all enter button data
		JingYing temp = GetJY(selectMainId + "1");
		// The key above joins the int selectMainId with a digit string, so main id 12 gives "121";
		// the blocks below use "122" to "125".
		ui.mBackcopyItems[0].setData(temp);
		ui.mBackcopyItems[0].setCardImg(ClientResData.getClientRes(temp.modeId).banshenIcon);
		ui.mBackcopyItems[0].setCardName(temp.mobName);
		ui.mBackcopyItems[0].setMobLevel(temp.recommendLv);
		setGateState(0, nowGateProgress, temp.gateSort);
		
		temp = GetJY(selectMainId + "2");
		ui.mBackcopyItems[1].setData(temp);
		ui.mBackcopyItems[1].setCardImg("" + ClientResData.getClientRes(temp.modeId).banshenIcon);
		ui.mBackcopyItems[1].setCardName(temp.mobName);
		ui.mBackcopyItems[1].setMobLevel(temp.recommendLv);
		setGateState(1, nowGateProgress, temp.gateSort);
		
		temp = GetJY(selectMainId + "3");
		ui.mBackcopyItems[2].setData(temp);
		ui.mBackcopyItems[2].setCardImg(ClientResData.getClientRes(temp.modeId).banshenIcon);
		ui.mBackcopyItems[2].setCardName(temp.mobName);
		ui.mBackcopyItems[2].setMobLevel(temp.recommendLv);
		setGateState(2, nowGateProgress, temp.gateSort);
		
		temp = GetJY(selectMainId + "4");
		ui.mBackcopyItems[3].setData(temp);
		ui.mBackcopyItems[3].setCardImg(ClientResData.getClientRes(temp.modeId).banshenIcon);
		ui.mBackcopyItems[3].setCardName(temp.mobName);
		ui.mBackcopyItems[3].setMobLevel(temp.recommendLv);
		setGateState(3, nowGateProgress, temp.gateSort);
		
		temp = GetJY(selectMainId + "5");
		ui.mBackcopyItems[4].setData(temp);
		ui.mBackcopyItems[4].setCardImg(ClientResData.getClientRes(temp.modeId).banshenIcon);
		ui.mBackcopyItems[4].setCardName(temp.mobName);
		ui.mBackcopyItems[4].setMobLevel(temp.recommendLv);
		setGateState(4, nowGateProgress, temp.gateSort);

		
		// Shows the enemy view, then preselects the entry at nowSelectMob. If no stage's gateSort
		// equalled the progress, nowSelectMob keeps its earlier value.
		ui.setContentShow(1, true);
		ui.setContentRealShow(1);

        //定位到当前应挑战的小关，避免不在关卡的第一关时，点击挑战模糊屏幕
        onSelectBackcopyItem(ui.mBackcopyItems[this.nowSelectMob]);
	}

	//处理小关状态
	private void setGateState(int index, int nowGateNum, int gateSort){
		// Example with progress 3 and gateSorts 1 to 5: sorts 1 and 2 are passed, sort 3 is open
		// with canAct 1 and becomes nowSelectMob, and sorts 4 and 5 are locked.
		if(nowGateNum < gateSort){
			ui.mBackcopyItems[index].setPass(false);
			ui.mBackcopyItems[index].setLock(true);
			ui.mBackcopyItems[index].canAct = 0;
		}else if(nowGateNum == gateSort){
			ui.mBackcopyItems[index].setPass(false);
			ui.mBackcopyItems[index].setLock(false);
			nowSelectMob = index;
			ui.mBackcopyItems[index].canAct = 1;
		}else{
			ui.mBackcopyItems[index].setPass(true);
			ui.mBackcopyItems[index].setLock(false);
			ui.mBackcopyItems[index].canAct = 0;
		}

		
	}
	
	public static JingYing GetJY(string id){
		return GameData.JingYingData[id];
	}

	#region button click
	//处理关闭关卡选择界面
	public void closeBackcopy(){
		Debug.Log("关闭");
		ToolManager.ClosePrefabUI();
        // Reset here so the next opening starts on the main view.
        nowContent = 0;
	}

	//处理进入关卡按钮
	//如果进入大关卡时 选择进入关卡
	//如果进入小关卡时 直接挑战
	public void enterGate(){
		Debug.Log("进入关卡");
		int state = 0;
		if(!selectMainGate.nowGateNum.Equals(string.Empty)){
			state = int.Parse(selectMainGate.nowGateNum);
		}
		if(state < 0){
			GameData.ShowMsgPanel( GameData.MsgData["140402"], string.Empty );
			Debug.Log(GameData.MsgData["140402"].value);
			Debug.Log("未开启"+state);
			return;	//show msg:当前战役暂未开启
		}
		if(state == 0){
			GameData.ShowMsgPanel( GameData.MsgData["140401"], string.Empty );
			Debug.Log(GameData.MsgData["140401"].value);
			Debug.Log("已通关"+state);
			return;	//show msg:今日挑战次数已用完
		}
		// A gate that is not resettable is itself the battle and is fought directly; a resettable
		// one opens its five-stage enemy view instead.
		if(selectMainGate.canReset == 0){
			selectGate = selectMainGate;
			enterBattle();
		}else{
			setEnterContent();
		}
	}

	//处理重置副本
	public void resetGate(){
		EEJson json = EEJsonCreator.createJson();
		json.setValue("c", 701007);
		json.setValue("gateId", selectMainGate.mainGateId);
		LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
        
	}

    public void doResetGate(EEJson json)
    {
        // Reset replies are processed exactly like the initial data, so cities and the selection
        // are rebuilt from the result string.
        GetBigJY(json);
    }

	//处理返回具体关卡
	public void returnGate(){
		// Only the visible view changes; the enemy entries keep their data until setEnterContent
		// runs again.
		nowContent = 0;
		ui.setContentRealShow(nowContent);
	}

	//处理进入战斗
	public void enterBattle(){
		// Does nothing until a stage has been chosen, either by onSelectBackcopyItem or directly
		// by enterGate.
		if(selectGate != null){
            ToolManager.CallBackOpenPanel = BtnType.pve;
			//向服务器发送挑战请求
			EEJson json = EEJsonCreator.createJson();
			json.setValue("c", 701003);
			json.setValue("gateId", selectGate.gateId);
			LoadDataBase.loadDataBase.SendData(new EmptyInfo(json));
		}
	}

	//处理资料返回界面
	public void doBattle(EEJson json){
		// rs decides whether the reply is used at all, while result decides below whether rewards
		// are read.
		if (json.getInt("rs") == 1)
		{
			// nowContent here picks the view shown when the screen is reopened after battle. It is
			// the enemy view again, unless the gate is not resettable or the last of its five
			// stages was fought.
			if (selectMainGate.canReset == 0){
				nowContent = 0;
			}else{
				if (nowSelectMob == 4) {
					nowContent = 0;	
				}else{
					nowContent = 1;
				}
			}
			FlyMange.mapType = FlyMange.WarMap.Exterior;
				GameData.warJson = json;
				NavBtn.DestroyCurrPanel();
				GameData.warToScene = SceneManager.curScene.sceneName;

				int	rs			= GameData.warJson.getInt("result");
				//初始化结算数据
				BattleResultNormalData data = new BattleResultNormalData();
				// Rewards are filled only when result is 1 and gateResult is present; otherwise
				// data keeps its defaults, and rs is 0 for any result other than 1.
				if(rs == 1){
					EEJson temp = null;
					if(GameData.warJson.getValue("gateResult", out temp)){
						GateResultVO gateReVO = new GateResultVO();
						gateReVO.fromJson(temp);
						data.type	= BattleType._Battle_Normal_;
						data.money	= gateReVO.gold;//以获取的货币数
						data.score	= GameData.warJson.getInt("score");
						// 如果上一场战斗升级，则exp 由服务器计算
						data.exp	= gateReVO.exp;
						//是否有掉落宝箱未领取			
						data.box	= gateReVO.box;	
					}							
				}		
				data.sex	= GameData.role.xb;
				data.rs		= rs == 1? 1: 0;
				//是否有宝箱时跳转评级界面
				data.hasBoxPanel = selectGate.iconType != null && selectGate.iconType.Length > 0;
				
				data.dealWithData();
				BattleManager.sResultData = data;
                ToolManager.CallBackOpenPanel = BtnType.pve;
				BattleManager.changeToBattleMap(SceneManager.curScene.battleScene);

		}
	}

	//处理进入城市
	public void onSelectBackcopyCityChildItem(BackcopyCityChildClickItem item){
		// Only one child entry stays selected, and its JingYing data then drives the right panel,
		// the buttons and selectMainGate.
		foreach(BackcopyCityChildClickItem temp in ui.mCityChildClickItems)
			temp.setSelect(false);
		item.setSelect(true);
		setJingYingInfo(item.getData() as JingYing);
	}

	public void onSelectBackcopyCityItem(BackcopyCityItem item){
        // Stored statically so that a later GetBigJY, after a reset or on reopening, reselects the
        // same city.
        selectFbId = (item.getData() as FuBen).duplicateId;
		setFBSelect(item);
	}

	public void onSelectBackcopyItem(BackcopyItem item){
		// Selecting an entry also chooses the stage that enterBattle will send; the entry's
		// setSelect then shows the enter or disabled button from its lock and pass flags.
		foreach(BackcopyItem temp in ui.mBackcopyItems)
			temp.setSelect(false);
		item.setSelect(true);
		selectGate = item.getData() as JingYing;
	}
	#endregion
}
